/*
 * Builds the main menu scene at startup, then serves as the target for its UI callbacks. Start
 * loads settings and the character, pickup and block-style data, corrects the control mode for the
 * platform, and fills option labels, high-score dropdowns and the three shop lists. All panels are
 * activated first because GameObject.Find only returns active objects; afterwards they are hidden
 * again and only the initial menu is shown. The public methods flip static Settings values and
 * rewrite labels, switch panels, download scores, and map a pressed button or dropdown to a
 * GameManager mode before loading the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MenuNavigation : MonoBehaviour {
	public Transform initalPanel;
	public Transform devPanel;
	public Transform[] allMenuPanels;
	public Transform[] showWhenPlayService;
	public Transform[] windowsOnly;
	public Transform[] phoneOnly;
	/// <summary>
	/// Only set by the Android authentication callback and only read in Start before that callback
	/// can fire, so the check in Start always sees false.
	/// </summary>
	private bool ConnectedToPlayServices = false;
	
	//characters
	public Characters characters;
	public GameObject CharacterButtonPref;

	//pickups
	public GameObject pickupPref;
	public GameObject PickupButtonPref;
	private Pickup pickups;

	//platform styles
	private WallSpawn wallspawn;
	public GameObject wallspawnPref;
	public GameObject BlockButtonPref;

	/// <summary>
	/// Stays -1 until SyncScores runs; from then on it counts the answers from
	/// Util.DownloadHighscores.
	/// </summary>
	private int sync_amount = -1;

	// Use this for initialization
	void Start () {
		// Settings must be available before the control-mode fix and the option labels below read
		// them.
		if (!Settings.loaded) {
			Settings.Load();
		}
		// The managers come from the prefab references, and their Load calls must run before the
		// shop loops read unlocked flags, selections and pickup levels.
		pickups = pickupPref.GetComponent<Pickup>();
		wallspawn = wallspawnPref.GetComponent<WallSpawn>();
		
		// load saved settings
		characters.LoadCharacters();
		pickups.LoadPickups();
		wallspawn.LoadBlocks();
		
		// hide managers
		characters.gameObject.SetActive(false);
		// The managers only serve as data holders in the menu, so they are deactivated, like the
		// characters manager on the line above.
		pickups.gameObject.SetActive(false);
		wallspawn.gameObject.SetActive(false);
		
		// fix wrong control mode (0 keyboard, 1 touch, 2 g-sensor, 3 swipe)
		if (Settings.ControlMode > 3) {
			// Any mode above 3 falls back to keyboard.
			Settings.ControlMode = 0;
		}
		// Desktop cannot use g-sensor or swipe, and mobile cannot use keyboard. For example, a
		// saved 3 on desktop becomes 0, and a saved 0 on a phone becomes 1.
		if (!Util.isMobile()) {
			if (Settings.ControlMode >= 2) {
				Settings.ControlMode = 0;
			}
		} else {
			if (Settings.ControlMode == 0) {
				Settings.ControlMode = 1;
			}
		}

		// show all panels so their controls can be found
		ShowPanels (allMenuPanels);
		
		
		// update Graphics button
		GameObject.Find ("GraphicsButton").transform.GetComponentInChildren<Text> ().text = "Graphics: " + QualitySettings.names[QualitySettings.GetQualityLevel()];
		
		// update arcade dropdown
		var arcade_list = GameObject.Find ("ArcadeBox").transform.GetComponentInChildren<Dropdown>();
		// Options are added in the order Easy, Middle, Hard, so the dropdown values 0, 1, 2 match
		// what StartGameMode maps them to; reordering these lines would start the wrong mode.
		// Scores are read from PlayerPrefs under "high_score_" plus the enum name, and GetInt
		// gives 0 when no score is stored.
		arcade_list.ClearOptions();
		arcade_list.options.Add(new Dropdown.OptionData("Arcade Easy - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ArcadeEasy.ToString())));
		arcade_list.options.Add(new Dropdown.OptionData("Arcade Medium - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ArcadeMiddle.ToString())));
		arcade_list.options.Add(new Dropdown.OptionData("Arcade Hard - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ArcadeHard.ToString())));
		// The caption is set to fixed text, not to the label of the selected option.
		arcade_list.captionText.text = "Arcade";
		

		// update classic dropdown
		var classic_list = GameObject.Find ("ClassicBox").transform.GetComponentInChildren<Dropdown>();
		// Same ordering rule as the arcade list: values 0, 1, 2 must stay Easy, Middle, Hard for
		// StartGameMode.
		classic_list.ClearOptions();
		classic_list.options.Add(new Dropdown.OptionData("Classic Easy - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ClassicEasy.ToString())));
		classic_list.options.Add(new Dropdown.OptionData("Classic Medium - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ClassicMiddle.ToString())));
		classic_list.options.Add(new Dropdown.OptionData("Classic Hard - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.ClassicHard.ToString())));
		classic_list.captionText.text = "Classic";


		// Button for gamemode "Fit The Gap" (no dropDown)
	    var fit_btn = GameObject.Find ("FitTheGap").transform.GetComponentInChildren<Button>();
		// StartGameMode(Button) switches on the button's object name, so this object must keep the
		// name FitTheGap.
		fit_btn.GetComponentInChildren<Text>().text = "Fit the gap - Highscore: " + PlayerPrefs.GetInt("high_score_"+GameManager.GameMode.FitTheGap.ToString());




		// update classic caption
		GameObject.Find ("ClassicBox").transform.GetComponentInChildren<Dropdown>().captionText.text = "Classic";


		// update Framelimiter button
		QualitySettings.vSyncCount = (Settings.FrameLimiter?1:0);
		// The frame limiter is vsync: a vSyncCount of 1 waits for every vertical blank, and 0
		// turns vsync off.
		GameObject.Find ("FrameLimiter").transform.GetComponentInChildren<Text> ().text = "Framelimiter: " + (Settings.FrameLimiter?"On":"Off");
		

		// show Line button
		GameObject.Find ("ShowScoreLine").transform.GetComponentInChildren<Text> ().text = "Reached Height Line: " + (Settings.ShowCurrentHeightLine ? "On" : "Off");
		
		
		// Music button
		GameObject.Find ("MusicButton").transform.GetComponentInChildren<Text> ().text = "Music: " + (Settings.MusicSound > 0 ? "On" : "Off");
		
		// effects button
		GameObject.Find ("EffectsButton").transform.GetComponentInChildren<Text> ().text = "Effects: " + (Settings.EffectSound > 0 ? "On" : "Off");
		
		
		// update music value
		GameObject.Find ("MusicBox").transform.GetComponentInChildren<Text> ().text = "Music: " + Settings.MusicSound + "%";
		
		// update effects value
		GameObject.Find ("EffectsBox").transform.GetComponentInChildren<Text> ().text = "Effects: " + Settings.EffectSound + "%";
		
		// update music slider
		GameObject.Find ("MusicSlider").transform.GetComponentInChildren<Slider> ().value = Settings.MusicSound;
		
		// update effects slider
		GameObject.Find ("EffectsSlider").transform.GetComponentInChildren<Slider> ().value = Settings.EffectSound;
		
		// update FPS button
		GameObject.Find ("ShowFPS").transform.GetComponentInChildren<Text> ().text = "Show FPS: " + (Settings.ShowFPS ? "On" : "Off");
		
		// update multiplayer name
		GameObject.Find ("MultiplayerNameBox").transform.GetComponentInChildren<InputField> ().text = Settings.multiplayer_name;
		
		// show/hide cheat panel
		if (Settings.multiplayer_name.Equals ("13061998") || Application.platform == RuntimePlatform.WindowsEditor) {
			// The dev panel is shown when the saved name equals that fixed string or when running
			// in the Windows editor; here it is only switched on, never off.
			devPanel.gameObject.SetActive(true);
		}






		



// CHARACTERS

		// get the container for characters in the shop
		
		GameObject char_container = GameObject.Find("CharacterList");
		
		// loop over all characters
		for (int index = 0; index < characters.AllCharacters.Length; index++) {
			
			// get current character
			Characters.CharacterDefine characterDefine = characters.AllCharacters[index];


			// only create button if unlockable
			if (!characterDefine.unlockable) continue;


			// create a button
			GameObject character_button = Instantiate(CharacterButtonPref);
			// SetParent keeps the world transform by default, which can change the button's local
			// scale under the canvas, so the scale is reset to 1 after setup.
			character_button.transform.SetParent(char_container.transform);
			CharacterButton script_component = character_button.GetComponent<CharacterButton>();
			
			//set infos
			script_component.SetManager(characters);
			// The ID is the index into AllCharacters, counting the skipped non-unlockable entries,
			// so it stays a valid index for the manager.
			script_component.SetID(index);
			script_component.SetPrice(characterDefine.Costs);
			script_component.SetSprite(characterDefine.ShopSprite);
			script_component.SetName(characterDefine.CharacterName);
			
			// set button display
			if (characterDefine.unlocked) {
				script_component.SetStatus(UnlockStatus.UNLOCKED);
			} else {
				script_component.SetStatus(UnlockStatus.LOCKED);
			}
			// This runs after the locked or unlocked status, so SELECTED overrides it for the
			// current character.
			if(characters.SelectedCharacter == index) {
				script_component.SetStatus(UnlockStatus.SELECTED);
			}
			
			// fix scale
			character_button.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		}




// PLATFORM STYLE


		// get the container for blocks in the shop
		GameObject blocks_container = GameObject.Find("BlockStyleList");
		// Unlike characters, every block style gets a button, with no unlockable filter.
		for (int index = 0; index < wallspawn.blocks.Length; index++) {
			
			// get current block style
			WallSpawn.BlockDefine blockDefine = wallspawn.blocks[index];

			// create a button
			GameObject block_button = Instantiate(BlockButtonPref);
			block_button.transform.SetParent(blocks_container.transform);
			BlockButton block_script_component = block_button.GetComponent<BlockButton>();
			
			//set infos
			block_script_component.SetManager(wallspawn);
			block_script_component.SetID(index);
			block_script_component.SetPrice(blockDefine.costs);
			block_script_component.SetSprite(blockDefine.shopImage);
			block_script_component.SetName(blockDefine.name);
			
			// set button display
			if (blockDefine.unlocked) {
				block_script_component.SetStatus(UnlockStatus.UNLOCKED);
			} else {
				block_script_component.SetStatus(UnlockStatus.LOCKED);
			}
			// The selected block style is read from Settings, not from the WallSpawn manager.
			if(Settings.SelectedBlockStyle == index) {
				block_script_component.SetStatus(UnlockStatus.SELECTED);
			}
			
			// fix scale
			block_button.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		}





		// get the container for pickups in the shop
// PICKUPS

		GameObject pickup_container = GameObject.Find("PickupList");
		
		// loop over all pickups
		for (int index = 0; index < pickups.Pickups.Length; index++) {
			
			// get current pickup
			Pickup.Define pickupDefine = pickups.Pickups[index];
			
			
			// only create button if level is upgradable
			if (pickupDefine.max_pickup_level <= 1) continue;
			
			
			// create a button
			GameObject pickup_button = Instantiate(PickupButtonPref);
			pickup_button.transform.SetParent(pickup_container.transform);
			PickupButton pickup_button_script_component = pickup_button.GetComponent<PickupButton>();
			
			//set infos
			pickup_button_script_component.SetManager(pickups);
			// Pickups whose max level is 1 or lower were skipped above because they have nothing
			// to upgrade; the ID is the index that PickupButton uses to raise the level in the
			// manager's array.
			pickup_button_script_component.SetID(index);
			// SetDefine draws the button immediately, using the pickup's current level and the
			// coin count.
			pickup_button_script_component.SetDefine(pickupDefine);			
			
			// fix scale
			pickup_button.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		}


		// set coins
		UpdateCoinDisplays ();

		// set control mode 
		SetInputMode (Settings.ControlMode);



		// set pages
		HideAllPanels (allMenuPanels);
		// The panels were all shown only so Find could reach their controls. Menus and
		// Play-services panels are hidden here, before the platform filter and the initial menu.
		HideAllPanels (showWhenPlayService);




		// show/hide platform dependent stuff
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			// In the Windows editor neither set is hidden, so both phone and desktop controls stay
			// visible.
			if (Util.isMobile()) {
				foreach(var panel in windowsOnly) {
					panel.gameObject.SetActive(false);
				}
			}
			else {
				foreach(var panel in phoneOnly) {
					panel.gameObject.SetActive(false);
				}
			}
		}

		// The callback can run after Start has finished. With hideRest false, a successful login
		// adds the Play-services panels to the visible menu instead of replacing it.
		if (Application.platform == RuntimePlatform.Android) {
			if(!ConnectedToPlayServices) {
				// try to connect to play service on startup
				Social.localUser.Authenticate ((bool success) => {
					ConnectedToPlayServices = success;
					if(ConnectedToPlayServices) {
						ShowPanels(showWhenPlayService, false);
					}
				});
			}
		}

		// show first menu
		GoToInitialMenu ();
	}

	public void ExitGame() {
		Application.Quit ();
	}

	public void GoToInitialMenu() {
		ShowPanel (initalPanel);
	}

	/// <summary>
	/// Deactivates each entry in the given array; a null entry throws.
	/// </summary>
	public void HideAllPanels(Transform[] panels) {
		foreach (var item in panels) {
			item.gameObject.SetActive (false);
		}
	}

	public void HideAllPanels() {
		HideAllPanels (allMenuPanels);
	}

	public void ShowPanel(Transform transform) {
		ShowPanel (transform, true);
	}

	public void ShowPanel(Transform transform, bool hideRest) {
		if (hideRest) {
			// Hiding every entry in allMenuPanels first leaves only the requested panel visible.
			// Coin labels are refreshed on every switch because labels on hidden panels are missed
			// by UpdateCoinDisplays.
			HideAllPanels();
		}

		transform.gameObject.SetActive (true);
		UpdateCoinDisplays ();
	}

	public void ShowPanels(Transform[] panels) {
		ShowPanels (panels, true);
	}

	/// <summary>
	/// Unlike ShowPanel, this overload does not refresh the coin labels.
	/// </summary>
	public void ShowPanels(Transform[] panels, bool hideRest) {
		if (hideRest) {
			HideAllPanels();
		}

		foreach (var item in panels) {
			item.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// FindObjectsOfType returns only active objects, so only visible CoinDisplay texts are
	/// updated. The method is static so that PickupButton can call it after a purchase.
	/// </summary>
	public static void UpdateCoinDisplays() {
		GameObject[] objects = FindObjectsOfType<GameObject> ();
		foreach (var item in objects) {
			if(item.name.Equals("CoinDisplay")) {
				Text display = item.GetComponent<Text>();
				if(display != null) {
					display.text = "Coins: " + Settings.Coins;
				}
			}
		}
	}

	public void SaveSettings() {
		Settings.Save ();
	}

	public void NextQualitySettings(Text buttonDisplay) {
		// Steps through the quality levels and wraps to 0 after the last. For example, with 6
		// levels, level 5 goes to 0 and level 2 goes to 3.
		if (QualitySettings.GetQualityLevel () + 1 >= QualitySettings.names.Length) {
			QualitySettings.SetQualityLevel(0);
		}
		else {
			QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel () + 1);
		}

		buttonDisplay.text = "Graphics: " + QualitySettings.names[QualitySettings.GetQualityLevel()];
	}

	public void ToggleFrameLimiter(Text buttonDisplay) {
		Settings.FrameLimiter = !Settings.FrameLimiter;
		QualitySettings.vSyncCount = (Settings.FrameLimiter?1:0);
		// The label is found by object name rather than through the passed Text.
		GameObject.Find ("FrameLimiter").transform.GetComponentInChildren<Text> ().text = "Framelimiter: " + (Settings.FrameLimiter?"On":"Off");
	}

	public void ToggleScoreLine(Text buttonDisplay) {
		Settings.ShowCurrentHeightLine = !Settings.ShowCurrentHeightLine;
		GameObject.Find ("ShowScoreLine").transform.GetComponentInChildren<Text> ().text = "Reached Height Line: " + (Settings.ShowCurrentHeightLine ? "On" : "Off");
	}

	public void ToggleMusic(Text buttonDisplay) {
		// Any nonzero volume counts as on. Turning music on always sets 100, not the last slider
		// value, and the slider and percent box are left unchanged.
		Settings.MusicSound = (Settings.MusicSound > 0 ? 0 : 100);
		buttonDisplay.text = "Music: " + (Settings.MusicSound > 0 ? "On" : "Off");
	}

	public void SetMusicVolume(Slider slider) {
		// The slider value is rounded to a whole percent; for example, 42.6 stores 43.
		Settings.MusicSound = Mathf.RoundToInt(slider.value);
		GameObject.Find ("MusicBox").transform.GetComponentInChildren<Text> ().text = "Music: " + Settings.MusicSound + "%";
	}

	public void ToggleEffects(Text buttonDisplay) {
		// Same rule as music: any nonzero value counts as on, and on means 100.
		Settings.EffectSound = (Settings.EffectSound > 0 ? 0 : 100);
		buttonDisplay.text = "Effects: " + (Settings.EffectSound > 0 ? "On" : "Off");
	}

	public void SetEffectsVolume(Slider slider) {
		Settings.EffectSound = Mathf.RoundToInt(slider.value);
		GameObject.Find ("EffectsBox").transform.GetComponentInChildren<Text> ().text = "Effects: " + Settings.EffectSound + "%";
	}

	public void SetInputMode(int mode) {
		string display_mode_name = string.Empty;

		// The mode is stored before the switch, so an unknown value is still saved but the label
		// becomes empty through the default case.
		Settings.ControlMode = mode;
		
		switch (Settings.ControlMode)
		{
		case 0:
			display_mode_name = "Keyboard";
			break;
		case 1:
			display_mode_name = "Touch-Buttons";
			break;
		case 2:
			display_mode_name = "G-Sensor";
			break;
		case 3:
			display_mode_name = "Swipe";
			break;
		default:
			break;
		}
		
		GameObject.Find ("ControlBox").transform.GetComponentInChildren<Text> ().text = display_mode_name;
	}

	public void SetMultiplayername(Text textBox) {
		Settings.multiplayer_name = textBox.text;

		// Checked again on every name change; any other name hides the panel, except in the
		// Windows editor.
		if (Settings.multiplayer_name.Equals ("13061998") || Application.platform == RuntimePlatform.WindowsEditor) {
			devPanel.gameObject.SetActive(true);
		} else {
			devPanel.gameObject.SetActive(false);
		}

	}

	public void SetCoins(int amount) {
		// Only sets the static value; coin labels are not refreshed and nothing is saved here.
		Settings.Coins = amount;
	}
	
	public void DoItBadAssDoctorLike() {
		// Selects the character at index 3 and saves, without checking whether it is unlocked.
		characters.SelectedCharacter = 3;
		characters.SaveCharacters();
	}
	
	public void ToggleFPS(Text buttonDisplay) {
		Settings.ShowFPS = !Settings.ShowFPS;
		buttonDisplay.text = "Show FPS: " + (Settings.ShowFPS ? "On" : "Off");
	}
	
	public void SyncScores(Text buttonDisplay) {
		// The 6 matches the six Arcade and Classic difficulty modes; each answer advances the label.
		sync_amount = 0;
		Text label = GameObject.Find ("DownloadScores").GetComponentInChildren<Text> ();
		label.text = "Download GooglePlay Highscores: " + sync_amount + " / 6";
		Util.DownloadHighscores (() => {
			sync_amount++;
			// Any count of 6 or more shows Finished, including extra answers beyond six.
			label.text = "Download GooglePlay Highscores: " + ((sync_amount < 6) ? sync_amount + " / 6" : "Finished!");
		});
	}
	
	public void OpenLeaderboard() {
		Social.ShowLeaderboardUI();
	}
	
	public void OpenAchievements() {
		Social.ShowAchievementsUI();
	}

	public void StartGameMode(Button button) {
		// A Button always passes index 1; only the FitTheGap case ignores the index, so buttons
		// named like a box would start the Middle mode.
		StartGameMode (button.name, 1);
	}

	public void StartGameMode(Dropdown dropdown) {
		// The dropdown value is the option index in the order Start built them.
		StartGameMode (dropdown.name, dropdown.value);
	}

	public void StartGameMode(String mode_name, int index) {
		// Cases must match the GameObject names used in Start. An unknown name, or an index
		// outside 0 to 2, returns without changing the mode or loading a scene.
		switch (mode_name) {
		case "ArcadeBox":
			switch(index) {
			case 0:
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeEasy;
				break;
			case 1:
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeMiddle;
				break;
			case 2:
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeHard;
				break;
			default:
				return;
			}
			break;
		case "ClassicBox":
			switch(index) {
			case 0:
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicEasy;
				break;
			case 1:
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicMiddle;
				break;
			case 2:
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicHard;
				break;
			default:
				return;
			}
			break;
		case "FitTheGap":
			// Every matched case falls through to clearing the shield flag and loading the scene
			// named game.
			GameManager.CurrentGameMode = GameManager.GameMode.FitTheGap;
			break;
		default:
			// unknown setting
			return;
		}
		
		// disable Shield
		PlayerController.hasShield = false;
		
		// start play level
		Application.LoadLevel ("game");
	}

	public void UpdateShopButtons() {
		// Refreshes the shop buttons through Util.
		Util.UpdateButtons ();
	}
}

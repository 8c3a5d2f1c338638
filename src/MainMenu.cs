/*
 * Draws the whole main menu with Unity's immediate-mode GUI and moves between its screens through
 * one integer, menuid. OnGUI reads menuid on every call to pick a branch, and button presses
 * overwrite it to switch screens. Start loads saved settings, pickups, blocks and characters and
 * normalises the control mode before any screen uses them. All screens share one scroll offset:
 * each Back button zeroes it and Update drags it by touch. The multiplayer part hosts or joins a
 * session through Unity's Network and MasterServer classes or a typed LAN address, and the RPC
 * methods at the end keep each peer's ConnectedPlayers list in step by relaying player names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Unity serializes the public textures and GUIStyles, which are not set in this code; OnGUI draws
/// with them directly, so they must be filled on the scene object.
/// </summary>
public class MainMenu : MonoBehaviour {
	
	public Texture background;
	public Texture logo;
	public GUIStyle InvisibleBox;
	public GUIStyle SettingsGear;
	public GUIStyle AchievmentButton;
	public GUIStyle LeaderboardButton;
	public GUIStyle ButtonStyle;
	public GUIStyle WindowStyle;
	public GUIStyle LableStyle;
	public GUIStyle SquareButtonStyle;
	public GUIStyle TextField;
	public GUISkin ScrollView;
	public GUIStyle keyboardInput;
	public GUIStyle onScreenInput;
	public GUIStyle GSensorInput;
	public GUIStyle SwipeInput;
	public GUIStyle ShopCharacter;
	public GUIStyle ShopPickups;
	public GUIStyle ShopBlocks;
	public GUIStyle ChangeLogButton;
	public GUIStyle ChangeLogBox;
	
	/// <summary>
	/// Current screen: 0 main, 1 settings, 2 loading a game, 3 shop, 4 reset prompt, 5 to 9
	/// settings pages, 20 dev menu, 21/100/101 singleplayer mode choice, 22/28/29 shop pages, 23
	/// server list, 24/25 host and client rooms, 26 server creation, 27 LAN, 30 highscore download,
	/// 1337 changelog. Any other value is sent back to 0 by OnGUI's last branch.
	/// </summary>
	private int menuid = 0;
	/// <summary>
	/// Character list, found by object name in Start; the shop, the dev menu and the reset prompt
	/// all read and save through it.
	/// </summary>
	protected Characters c;
	protected Rect SettingsArea;
	protected Rect ShopArea;
	/// <summary>
	/// A single scroll offset is shared by every scroll view, so each Back button zeroes it to keep
	/// the next screen from opening scrolled; Update also moves it on touch drags.
	/// </summary>
	private Vector2 scrollpos = Vector2.zero;
	public GUISkin skin;
	
	public bool ShowHint = false;
	public int HintID = 0;
	
	public GameObject Pickup_Pref;
	protected Pickup Pickup_Skript_Pref;
	public GameObject Blocks_Pref;
	protected WallSpawn Blocks_Skript_Pref;
	/// <summary>
	/// Hosts last polled from the master server; null or empty makes the server list show a refresh
	/// button instead.
	/// </summary>
	protected HostData[] MultiplayerData = null;
	
	[HideInInspector]
	public NetworkView network_View;
	
	/// <summary>
	/// Names shown in the room screens. On the host, the first entry is its own name with a "
	/// (Host)" suffix; the RPC methods add and remove names.
	/// </summary>
	protected List<string> ConnectedPlayers = new List<string>();
	
	/// <summary>
	/// Client-side copy of the host's Network.maxConnections, received through SetMaxSlots; the
	/// client room shows it plus one for the host.
	/// </summary>
	protected int ServerSlots = 0;
	/// <summary>
	/// Choices for a new server. slotamount counts the host, so InitializeServer is given one less
	/// as its connection limit.
	/// </summary>
	[System.Serializable]
	public class ServerData {
		public bool lan_mode = false;
		public string ServerName = "WallFall Server";
		public GameManager.GameMode mode;
		public int slotamount = 8;
	}
	
	/// <summary>
	/// Set by the Android authentication callback; the achievement and leaderboard buttons appear
	/// only once it is true.
	/// </summary>
	private bool ConnectedToPlayServices = false;
	
	/// <summary>
	/// Created fresh when Create Server is pressed on screen 23 or 27; screens 24 and 26 read it,
	/// so they depend on one of those presses having happened first.
	/// </summary>
	protected ServerData ServerCreation;
	/// <summary>
	/// Typed LAN address, stored with commas in place of dots; the Connect button turns them back
	/// into dots.
	/// </summary>
	protected string lan_ip = string.Empty;
	
	/// <summary>
	/// Free text shown as one scrollable box on screen 1337.
	/// </summary>
	[Multiline]
	public string ChangeLog = string.Empty;
	
	/// <summary>
	/// Runs once before the menu draws. The load calls must come first because the shop, dev and
	/// reset screens read pickups, blocks and characters without loading them again.
	/// </summary>
	void Start () {
		
		// Authentication is asynchronous: the callback sets ConnectedToPlayServices later, so the
		// social buttons can appear some frames after start, and only if it reports success.
		if (Application.platform == RuntimePlatform.Android && !ConnectedToPlayServices) {
			Social.localUser.Authenticate (delegate(bool success) {
				ConnectedToPlayServices = success;
			});
		}
		
		// Settings is loaded only once, even if the menu scene is entered again.
		if (!Settings.loaded) { Settings.Load(); }
		
		network_View = GetComponent<NetworkView>();
		
		Pickup_Skript_Pref = Pickup_Pref.GetComponent<Pickup>();
		Pickup_Skript_Pref.LoadPickups();
		
		Blocks_Skript_Pref = Blocks_Pref.GetComponent<WallSpawn>();
		Blocks_Skript_Pref.LoadBlocks();
		
		// ControlMode is 0 keyboard, 1 touch buttons, 2 G-sensor, 3 swipe. Values above 3 fall
		// back to 0, desktops may keep only 0 or 1, and mobiles may not keep 0. For example, a
		// saved 2 becomes 0 on desktop, and a saved 0 becomes 1 on a phone.
		if (Settings.ControlMode > 3) { Settings.ControlMode = 0; }
		if (!Util.isMobile()) {
			if (Settings.ControlMode >= 2) { Settings.ControlMode = 0; }
		} else {
			if (Settings.ControlMode == 0) { Settings.ControlMode = 1; }
		}
		// Requires a scene object named CharacterManager carrying a Characters component; without
		// it this line throws and the rest of Start does not run.
		c = GameObject.Find("CharacterManager").GetComponent<Characters>();
		c.LoadCharacters();
		
		// vSyncCount 1 caps frames at the display refresh rate and 0 leaves them uncapped; the
		// same mapping is applied again when leaving Display settings and when starting a game.
		if (Settings.FrameLimiter)
		{
			QualitySettings.vSyncCount = 1;
		}else{
			QualitySettings.vSyncCount = 0;
		}
		
	}
	
	/// <summary>
	/// Unity calls this several times per frame, for layout and repaint among other events, so each
	/// branch must issue the same GUILayout calls across those passes. A menuid change made in a
	/// button handler takes effect on the following call.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = skin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), background);
		
		// Both areas are rebuilt on every call so they follow resolution changes, and integer
		// division happens first. On a 1000 by 800 screen, SettingsArea is x 125, y 200, 750 by
		// 600, and ShopArea starts at y 300 with height 500.
		SettingsArea = new Rect((Screen.width / 8), (Screen.height / 8 * 2), (Screen.width / 8 * 6), (Screen.height / 8 * 6));
		ShopArea = new Rect(0, (Screen.height / 8 * 3), Screen.width, (Screen.height / 8 * 5));
		
		// The hint window is drawn over whatever screen menuid selects; DrawHintMenu fills its
		// body.
		if (ShowHint) { GUI.Window(1,new Rect((Screen.width / 4),(Screen.height / 10),(Screen.width / 2),(Screen.height / 10 * 8)), DrawHintMenu, string.Empty, WindowStyle); }
		
		// While a network session is live these override the chosen screen on every call, so the
		// host stays in room 24 and a client in room 25 until the session ends.
		if (Network.isServer) { menuid = 24; }
		if (Network.isClient) { menuid = 25; }
		
		if (menuid == 0)
		{
			// Reaching the main screen dismisses any open hint.
			ShowHint = false;
			HintID = 0;
			
			GUILayout.BeginArea(new Rect((Screen.width / 8), (Screen.height / 20), (Screen.width / 8 * 6), (Screen.height / 8 * 3)));
			GUILayout.Box(logo, InvisibleBox, GUILayout.Width((Screen.width / 8 * 6)), GUILayout.Height((Screen.height / 8 * 3)));
			GUILayout.EndArea();
			
			// Square buttons are sized by screen height, e.g. 120 px on a 720 px tall screen; this
			// one sits flush with the top-right corner.
			if (GUI.Button(new Rect((Screen.width - Screen.height / 6), 0, (Screen.height / 6), (Screen.height / 6)), string.Empty, SettingsGear))
			{
				menuid = 1; // Einstellungen
			}
			
			// The top-left square opens the changelog.
			if (GUI.Button(new Rect(0, 0, (Screen.height / 6), (Screen.height / 6)), string.Empty, ChangeLogButton))
			{
				menuid = 1337;
			}
			
			// The social buttons sit one and two squares to the left of the gear and show only
			// after Android authentication succeeded.
			if (Application.platform == RuntimePlatform.Android && ConnectedToPlayServices)
			{
				if (GUI.Button(new Rect((Screen.width - Screen.height / 6 * 3), 0, (Screen.height / 6), (Screen.height / 6)), string.Empty, AchievmentButton))
				{
					Social.ShowAchievementsUI();
				}
				
				if (GUI.Button(new Rect((Screen.width - Screen.height / 6 * 2), 0, (Screen.height / 6), (Screen.height / 6)), string.Empty, LeaderboardButton))
				{
					Social.ShowLeaderboardUI();
				}
			}
			
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 3), (Screen.width / 2), (Screen.height / 10)), "Singleplayer", ButtonStyle))
			{
				menuid = 21; // Singleplayer
			}
			
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 5), (Screen.width / 2), (Screen.height / 10)), "Shop", ButtonStyle))
			{
				menuid = 3; // Shop
			}
			
			// Exit is offered only off mobile.
			if (!Util.isMobile())
			{
				if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 6), (Screen.width / 2), (Screen.height / 10)), "Exit Game", ButtonStyle))
				{
					Application.Quit();
				}
			}
			
			// Asks the master server for hosts of this game type. PollHostList returns what has
			// arrived so far, which may be nothing right after the request; screen 23's refresh
			// button polls again.
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 4), ((Screen.width / 2) - (Screen.width / 10)), (Screen.height / 10)), "Multiplayer", ButtonStyle))
			{
				MasterServer.ClearHostList();
				MasterServer.RequestHostList("WallFall_DevForce");
				MultiplayerData = MasterServer.PollHostList();
				menuid = 23;
			}
			
			// The LAN button fills the tenth of the width cut from the Multiplayer button and
			// shares its row.
			if (GUI.Button(new Rect(((Screen.width / 4) * 3  - (Screen.width / 10)), (Screen.height / 8 * 4), (Screen.width / 10), (Screen.height / 10)), "LAN", SquareButtonStyle))
			{
				menuid = 27;
			}
		}
		
		
		else if (menuid == 1) // Settings
		{
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			if (GUILayout.Button("Display", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				menuid = 5;
			}
			
			GUILayout.Space(5);
			if (GUILayout.Button("Audio", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				menuid = 8;
			}
			
			GUILayout.Space(5);
			if (GUILayout.Button("Control", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				menuid = 7;
			}
			// The highscore sync page is reachable only on mobile.
			if (Util.isMobile())
			{
				GUILayout.Space(5);
				if (GUILayout.Button("Synchronization", ButtonStyle, GUILayout.Height((Screen.height / 10))))
				{
					menuid = 30;
				}
			}
			
			GUILayout.Space(5);
			if (GUILayout.Button("Multiplayer", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				menuid = 9;
			}
			
			
			// The dev menu entry appears only when the multiplayer name equals this exact string.
			if (Settings.multiplayer_name.Equals("DEV_MENU_CODE"))
			{
				GUILayout.Space(5);
				if (GUILayout.Button("Dev-Menü", ButtonStyle, GUILayout.Height((Screen.height / 10))))
				{
					menuid = 20;
				}
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			// Every screen's Back button uses this same top-left rectangle; each one zeroes
			// scrollpos, and most also save Settings.
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 0;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 2) // Game starten ...
		{
			// The loading window is drawn on the same call that starts loading the game scene; the
			// shield flag is cleared before that scene loads.
			GUI.Window(0,new Rect((Screen.width / 3), (Screen.height / 3), (Screen.width / 3), (Screen.height / 3)), EmptyFunction, "Loading Data", WindowStyle);
			if (Settings.FrameLimiter)
			{
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
			PlayerController.hasShield = false;
			Application.LoadLevel("game");
		}
		
		else if (menuid == 3) // Shop
		{
			// Coin balance shown above the shop tiles.
			GUI.Label(new Rect(0, (Screen.height / 8), Screen.width, ((Screen.height / 10) * 1.25f)), "Coins: " + Settings.Coins, LableStyle);
			GUILayout.BeginArea(ShopArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos, false, false);
			
			GUILayout.BeginHorizontal();
			// Three square tiles, each a quarter of the area width, with a sixteenth-width gap
			// before each one, use 3/4 + 3/16 of the width.
			GUILayout.Space(ShopArea.width / 16);
			if (GUILayout.Button("Characters", ShopCharacter, GUILayout.Height(ShopArea.width / 4), GUILayout.Width(ShopArea.width / 4)))
			{
				menuid = 28;
			}
			
			GUILayout.Space(ShopArea.width / 16);
			if (GUILayout.Button("Pickups", ShopPickups, GUILayout.Height(ShopArea.width / 4), GUILayout.Width(ShopArea.width / 4)))
			{
				menuid = 22;
			}
			
			GUILayout.Space(ShopArea.width / 16);
			if (GUILayout.Button("Blocks", ShopBlocks, GUILayout.Height(ShopArea.width / 4), GUILayout.Width(ShopArea.width / 4)))
			{
				menuid = 29;
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 0;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 4) // Zurücksetzen ?
		{
			// The Ja branch wipes the highscore, coins, pickup levels and characters. It reloads
			// characters after the reset so c's in-memory list matches, saves Settings, and
			// returns to settings like Nein does.
			GUI.Label(new Rect(0, (Screen.height / 8 * 3), Screen.width, (Screen.height / 10)), "Wirklich alles zurücksetzen?", LableStyle);
			
			if (GUI.Button(new Rect(0, (Screen.height / 8 * 6), (Screen.width / 2), (Screen.height / 8)), "Nein", ButtonStyle))
			{
				menuid = 1;
			}
			
			if (GUI.Button(new Rect((Screen.width / 2), (Screen.height / 8 * 6), (Screen.width / 2), (Screen.height / 8)), "Ja", ButtonStyle))
			{
				PlayerPrefs.SetInt("high_score",0);
				GameManager.Highscore = 0;
				Settings.Coins = 0;
				Pickup_Skript_Pref.ResetPickups();
				c.ResetCharacters();
				c.LoadCharacters();
				Settings.Save();
				menuid = 1;
			}
		}
		
		else if (menuid == 5) // Display Settings
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			// Cycles through quality levels and wraps to 0 after the last. With six levels,
			// pressing at level 5 gives 5 + 1 >= 6, which returns to 0.
			if (GUILayout.Button("Graphics: " + QualitySettings.names[QualitySettings.GetQualityLevel()], ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				if (QualitySettings.GetQualityLevel() + 1 >= QualitySettings.names.Length)
				{
					QualitySettings.SetQualityLevel(0);
				}else
				{
					QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel() + 1);
				}
			}
			
			GUILayout.Space(5);
			// The frame limiter is offered only off mobile; toggling it changes the setting, and
			// the vSync count follows on Back.
			if (!Util.isMobile())
			{
				if (GUILayout.Button("Framelimiter: " + Settings.TranslateBool(Settings.FrameLimiter), ButtonStyle, GUILayout.Height((Screen.height / 10))))
				{
					Settings.FrameLimiter = !Settings.FrameLimiter;
				}
			}
			
			GUILayout.Space(5);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				if (Settings.FrameLimiter)
				{
					QualitySettings.vSyncCount = 1;
				}else{
					QualitySettings.vSyncCount = 0;
				}
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 6) // Gameplay Settings
		{
			
			// The gameplay page has no controls of its own; it only saves and goes back.
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 7) // Control Settings
		{
			
			// Text for the current mode; a value outside 0 to 3 leaves the header empty.
			string ControlMode = string.Empty;
			switch (Settings.ControlMode)
			{
				case 0: { ControlMode = "Keyboard"; break; }
				case 1: { ControlMode = "Touch-Buttons"; break; }
				case 2: { ControlMode = "G-Sensor"; break; }
				case 3: { ControlMode = "Swipe"; break; }
			}
			
			GUI.Box(new Rect((Screen.width / 8), (Screen.height / 8), (Screen.width / 8 * 6), (Screen.height / 8 - 5)), ControlMode, LableStyle);
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			// Each control tile is as tall as the area minus 20 and 2.5/4 as wide, capped at the
			// area width. On a 1920 by 1080 screen the area is 1440 by 810, so a tile is 790 / 4 *
			// 2.5 = 493.75, rounded to 494 px.
			int cubelength = Mathf.RoundToInt((SettingsArea.height - 20) / 4 * 2.5f);
			if (cubelength > SettingsArea.width) { cubelength = Mathf.RoundToInt(SettingsArea.width); }
			
			GUILayout.BeginHorizontal();
			
			// Desktop offers Keyboard and Touch-Buttons; mobile offers Touch-Buttons, G-Sensor and
			// Swipe, matching the clamp in Start.
			if (!Util.isMobile())
			{
				if (GUILayout.Button("Keyboard", keyboardInput, GUILayout.Height(SettingsArea.height - 20), GUILayout.Width(cubelength)))
				{
					Settings.ControlMode = 0;
				}
				GUILayout.Space(5);
			}
				
			if (GUILayout.Button("Touch-Buttons", onScreenInput, GUILayout.Height(SettingsArea.height - 20), GUILayout.Width(cubelength)))
			{
				Settings.ControlMode = 1;
			}
			GUILayout.Space(5);
			
			if (Util.isMobile())
			{
				
				if (GUILayout.Button("G-Sensor", GSensorInput, GUILayout.Height(SettingsArea.height - 20), GUILayout.Width(cubelength)))
				{
					Settings.ControlMode = 2;
				}
				GUILayout.Space(5);
				
				if (GUILayout.Button("Swipe", SwipeInput, GUILayout.Height(SettingsArea.height - 20), GUILayout.Width(cubelength)))
				{
					Settings.ControlMode = 3;
				}
			
			}
			
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
			
		}
		
		else if (menuid == 8) // Audio Settings
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// On mobile each toggle stores only 0 or 100.
			if (Util.isMobile())
			{
				if (GUILayout.Button("Music: " + ((Settings.MusicSound > 0) ? "On" : "Off"), ButtonStyle, GUILayout.Height((Screen.height / 10))))
				{
					Settings.MusicSound = (Settings.MusicSound > 0) ? 0 : 100;
				}
				GUILayout.Space((Screen.height / 30));
				
				if (GUILayout.Button("Effects: " + ((Settings.EffectSound > 0) ? "On" : "Off"), ButtonStyle, GUILayout.Height((Screen.height / 10))))
				{
					Settings.EffectSound = (Settings.EffectSound > 0) ? 0 : 100;
				}
			}else{
				// Desktop sliders run from 1 to 101 and the label subtracts one, so a slider value
				// of 51 reads as 50% and 1 reads as 0%.
				GUILayout.Box("Musicvolume: " + (Settings.MusicSound - 1) + "%", LableStyle, GUILayout.Height((Screen.height / 10)));
				Settings.MusicSound = Mathf.RoundToInt(GUILayout.HorizontalSlider(Settings.MusicSound, 1, 101, GUILayout.Height((Screen.height / 10))));
				
				GUILayout.Space((Screen.height / 30));
				
				GUILayout.Box("Effectvolume: " + (Settings.EffectSound - 1) + "%", LableStyle, GUILayout.Height((Screen.height / 10)));
				Settings.EffectSound = Mathf.RoundToInt(GUILayout.HorizontalSlider(Settings.EffectSound, 1, 101, GUILayout.Height((Screen.height / 10))));
				
			}
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 9) // Multiplayer Settings
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			GUILayout.Box("Multiplayer-Name", ButtonStyle, GUILayout.Height((Screen.height / 10)));
			// The name is limited to 24 characters with newlines removed. It labels the player in
			// rooms, addresses RPCs meant for this client, and unlocks the dev menu.
			Settings.multiplayer_name = GUILayout.TextField(Settings.multiplayer_name, 24, TextField).Replace("\n",string.Empty);
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 20) // Dev-Mode / Cheat-Menu
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// Coins are set both in Settings and through Functions.SetMoney.
			if (GUILayout.Button("999999 Coins", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				Settings.Coins = 999999;
				new Functions().SetMoney(999999);
			}
				
			GUILayout.Space(5);
			
			if (GUILayout.Button("0 Coins", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				Settings.Coins = 0;
				new Functions().SetMoney(0);
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("Lock Characters", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				c.ResetCharacters();
				c.LoadCharacters();
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("UnLock Characters", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				// Unlocks every character by its index in AllCharacters.
				for (int i = 0; i < c.AllCharacters.Length; i++ )
				{
					c.UnlockCharacter(i);
				}
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("Badass-Doktor-Mode", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				// Selects the character at index 3 and saves the selection.
				for (int i = 0; i < c.AllCharacters.Length; i++ )
				{
					c.SelectedCharacter = 3;
					c.SaveCharacters();
				}
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("Show FPS: " + Settings.TranslateBool(Settings.ShowFPS), ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{	
				Settings.ShowFPS = !Settings.ShowFPS;
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 21) // Singleplayer Gamemodes
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			GUILayout.BeginHorizontal();
			// Classic opens screen 100 and Arcade opens screen 101, each listing three
			// difficulties.
			if (GUILayout.Button("Classic", ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				menuid = 100;
			}
			GUILayout.EndHorizontal();
			
			GUILayout.Space(5);
			
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Arcade", ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				menuid = 101;
			}
			GUILayout.EndHorizontal();

			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				menuid = 0;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 22) // Shop Pickups
		{
			GUI.Label(new Rect(0, (Screen.height / 8), Screen.width, ((Screen.height / 10) * 2)), "Coins: " + Settings.Coins, LableStyle);
			GUILayout.BeginArea(ShopArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos, false, false);
			
			foreach (Pickup.Define d in Pickup_Skript_Pref.Pickups)
			{
				// Coin, Schield and None pickups are not offered for upgrade.
				if (d.spriteEffect == Pickup.Define.SpriteEffect.Coin || d.spriteEffect == Pickup.Define.SpriteEffect.Schield || d.spriteEffect == Pickup.Define.SpriteEffect.None)
				{
					continue;
				}
				
				// An upgrade costs 20 coins per current level. A pickup at level 3 of 5 shows "(3
				// / 5) - Cost: 60"; pressing it with 60 or more coins deducts 60 and raises the
				// level through UpgradePickups. At the maximum level only a box is shown.
				if (d.pickup_level >= d.max_pickup_level)
				{
					GUILayout.Box(d.PickupName + " - Max Level", ButtonStyle, GUILayout.Height((Screen.height / 10)));
				}else{
					if (GUILayout.Button(d.PickupName + " (" + d.pickup_level + " / " + d.max_pickup_level + ") - Cost: " + (d.pickup_level * 20), ButtonStyle, GUILayout.Height((Screen.height / 10))))
					{
						if (Settings.Coins >= (d.pickup_level * 20))
						{
							// On mobile the achievement is reported at 100 percent, and the result
							// callback does nothing.
							if (Util.isMobile()) { Social.ReportProgress("ACHIEVEMENT_ID_UPGRADE", 100.0, (bool success) => {});}
							Settings.Coins -= (d.pickup_level * 20);
							Pickup_Skript_Pref.UpgradePickups(d.PickupName);
						}
					}
				}
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				// Pickup levels are saved only on leaving this screen, together with Settings.
				Pickup_Skript_Pref.SavePickups();
				Settings.Save();
				menuid = 3;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 23) // Multiplayer Matchs
		{
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// Each host becomes a button showing its name and player count; pressing it starts a
			// connection.
			if (MultiplayerData != null && MultiplayerData.Length > 0)
			{
				foreach (HostData d in MultiplayerData)
				{
					if (GUILayout.Button(d.gameName + " ( " + d.connectedPlayers + " / " + d.playerLimit + " )", ButtonStyle, GUILayout.Height((Screen.height / 10))))
					{
						// Once connected, Network.isClient is true, so OnGUI moves to room 25 and
						// OnConnectedToServer announces this player's name.
						Network.Connect(d);
					}
				}
			}else{
				
				// Refresh only polls again; the host list request was made when this screen was
				// entered.
				if (GUILayout.Button("No servers found\nPress to refresh", ButtonStyle, GUILayout.Height((Screen.height / 4))))
				{
					MultiplayerData = MasterServer.PollHostList();
				}
				
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 7), (Screen.width / 2), (Screen.height / 10)), "Create Server", ButtonStyle))
			{
				
				// Starts an online server setup; screen 26 then shows the name field.
				ServerCreation = new ServerData();
				ServerCreation.lan_mode = false;
				menuid = 26;
				
			}
			
			GUI.Box(new Rect((Screen.width / 4), 0, ((Screen.width / 4) * 3), (Screen.height / 10)), "EXPERIMENTAL!", LableStyle);
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				// Dropping the list makes the next visit show only freshly polled hosts.
				MultiplayerData = null;
				menuid = 0;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 24) // Mutliplayer Room (Server)
		{
			
			// Start is offered only once at least one client is connected. The chosen mode is
			// stored in GameManager before StartServerWideGame loads the scene for everyone.
			if (Network.connections.Length > 0 && GUI.Button(new Rect((Screen.width / 4), 0, ((Screen.width / 4) * 2), (Screen.height / 10)), "Start game", ButtonStyle))
			{
				GameManager.CurrentGameMode = ServerCreation.mode;
				StartServerWideGame();
			}
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// Counts include the host: with 3 clients and maxConnections 7, it shows "4 / 8".
			GUILayout.Box((Network.connections.Length + 1) + " / " + (Network.maxConnections + 1), ButtonStyle);
			
			if (ServerCreation.lan_mode) {
				// A LAN host shows its own address with commas, the same form the LAN screen's
				// field uses.
				GUILayout.Box("IP: " + Network.player.ipAddress.Replace(".",","), ButtonStyle);
			}
			
			GUILayout.Space(Screen.height / 10);
			
			foreach (string s in ConnectedPlayers)
			{
				// Player names are drawn as buttons, but pressing one does nothing.
				GUILayout.Button(s, ButtonStyle, GUILayout.Height((Screen.height / 10)));
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				// After Disconnect, Network.isServer is false on the next call, so the screen
				// picked here stays.
				Network.Disconnect();
				scrollpos = Vector2.zero;
				if (ServerCreation.lan_mode)
				{
					menuid = 27;
				}else{
					menuid = 23;
				}
			}
		}
		
		else if (menuid == 25) // Mutliplayer Room (Client)
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// ServerSlots + 1 shows the host's connection limit plus the host itself.
			GUILayout.Box((Network.connections.Length + 1) + " / " + (ServerSlots + 1), ButtonStyle);
			
			GUILayout.Space(Screen.height / 10);
			
			foreach (string s in ConnectedPlayers)
			{
				GUILayout.Button(s, ButtonStyle, GUILayout.Height((Screen.height / 10)));
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				
				// The client tells the server it is leaving before it disconnects, and clears its
				// list so a later room starts empty.
				if (Network.isClient) {
					network_View.RPC("PlayerLeaved",RPCMode.Server,Settings.multiplayer_name,string.Empty);
					ConnectedPlayers.Clear();
				}
				
				Network.Disconnect();
				scrollpos = Vector2.zero;
				menuid = 23;
				
			}
		}
		
		else if (menuid == 26) // Create Multiplayer Match
		{
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				scrollpos = Vector2.zero;
				if (ServerCreation.lan_mode)
				{
					menuid = 27;
				}else{
					menuid = 23;
				}
			}
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			if (!ServerCreation.lan_mode)
			{
				GUILayout.Box("Server-Name", ButtonStyle, GUILayout.Height((Screen.height / 10)));
				// Online servers need a name for the master server list; LAN servers skip the
				// field and keep the default.
				ServerCreation.ServerName = GUILayout.TextField(ServerCreation.ServerName, TextField, GUILayout.Height((Screen.height / 10)));
				GUILayout.Space((Screen.height / 10));
			}
			
			GUILayout.Box("Playeramount: " + ServerCreation.slotamount, ButtonStyle, GUILayout.Height((Screen.height / 10)));
			// The slider picks 2 to 32 players, with the host included.
			ServerCreation.slotamount = Mathf.RoundToInt(GUILayout.HorizontalSlider(ServerCreation.slotamount, 2f, 32f, GUILayout.Height((Screen.height / 10))));
			
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("<", SquareButtonStyle, GUILayout.Height((Screen.height / 10)), GUILayout.Width(SettingsArea.width / 6)))
			{
				// The arrows step through game modes via GameManager, and the box between them
				// shows the current one.
				ServerCreation.mode = GameManager.GetPreviosGameMode(ServerCreation.mode);
			}
			GUILayout.Box(GameManager.TranslateGameMode(ServerCreation.mode), ButtonStyle, GUILayout.Height((Screen.height / 10)));
			if (GUILayout.Button(">", SquareButtonStyle, GUILayout.Height((Screen.height / 10)), GUILayout.Width(SettingsArea.width / 6)))
			{
				ServerCreation.mode = GameManager.GetNextGameMode(ServerCreation.mode);
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 8 * 7), ((Screen.width / 4) * 2), (Screen.height / 10)), "Create Server", ButtonStyle))
			{
				// Only a non-empty name is accepted, and LAN mode keeps the default name, so it
				// passes. The host's own name goes into the list first, marked " (Host)".
				if (ServerCreation.ServerName.Length > 0)
				{
					ConnectedPlayers.Clear();
					ConnectedPlayers.Add(Settings.multiplayer_name + " (Host)");
					// NAT punch-through is used online when the machine has no public address, and
					// never in LAN mode. Port 8123 is the one the LAN Connect button dials. With
					// slotamount 8, the server accepts 7 connections.
					bool useNat = !Network.HavePublicAddress();
					if (ServerCreation.lan_mode) { useNat = false; }
					Network.InitializeServer((ServerCreation.slotamount - 1), 8123, useNat);
					if (!ServerCreation.lan_mode)
					{
						// Only online servers are registered with the master server. Either way,
						// Network.isServer turns true and OnGUI moves to room 24.
						MasterServer.RegisterHost("WallFall_DevForce", ServerCreation.ServerName);
					}
				}
			}
		}
		
		else if (menuid == 27) // LAN-Mode
		{
			
			GUI.Box(new Rect((Screen.width / 4), 0, ((Screen.width / 4) * 3), (Screen.height / 10)), "EXPERIMENTAL!", LableStyle);
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				scrollpos = Vector2.zero;
				menuid = 0;
			}
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			GUILayout.Box("IP", ButtonStyle, GUILayout.Height((Screen.height / 10)));
			// Each call turns any typed dot into a comma, so the stored value holds commas only.
			lan_ip = GUILayout.TextField(lan_ip, TextField, GUILayout.Height((Screen.height / 10))).Replace(".",",");
			
			GUILayout.Space((Screen.height / 10));
			
			if (GUILayout.Button("Connect", ButtonStyle, GUILayout.Height((Screen.height / 10))))
			{
				// Commas become dots again before dialling the fixed server port.
				Network.Connect(lan_ip.Replace(",","."), 8123);
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			// Starts a LAN server setup, which hides the server-name field on screen 26.
			if (GUI.Button(new Rect((Screen.width / 4), (Screen.height - (Screen.height / 10)), (Screen.width / 2), (Screen.height / 10)), "Create Server", ButtonStyle))
			{
				scrollpos = Vector2.zero;
				ServerCreation = new ServerData();
				ServerCreation.lan_mode = true;
				menuid = 26;
			}
		}
		
		else if (menuid == 28) { // Shop Characters
		
			GUI.Label(new Rect(0, (Screen.height / 8), Screen.width, ((Screen.height / 10) * 2)), "Coins: " + Settings.Coins, LableStyle);

			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 3;
				scrollpos = Vector2.zero;
			}
			
			GUILayout.BeginArea(ShopArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos, false, false);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space((Screen.width / 40));
			
			// Only characters marked unlockable are listed. k stays the index into AllCharacters,
			// so selecting and unlocking use the real position.
			for (int k = 0; k < c.AllCharacters.Length; k++)
			{
				
				Characters.CharacterDefine d = c.AllCharacters[k];
				
				if (!d.unlockable) { continue; }
				
				// A new style is made per tile on every call, so colour changes for the selected
				// tile do not reach other tiles.
				GUIStyle tempShopCharacter = new GUIStyle();
				tempShopCharacter.normal.textColor = Color.white;
				tempShopCharacter.hover.textColor = Color.red;
				tempShopCharacter.active.textColor = Color.red;
				tempShopCharacter.alignment = TextAnchor.UpperCenter;
				tempShopCharacter.font = this.ButtonStyle.font;
				tempShopCharacter.fontSize = 30;
				tempShopCharacter.wordWrap = true;
				
				if (d.unlocked)
				{
					
					// The selected character is a box that cannot be pressed and keeps white text
					// on hover.
					if (c.SelectedCharacter == k)
					{
						tempShopCharacter.hover.textColor = Color.white;
						tempShopCharacter.active.textColor = Color.white;
						GUILayout.Box(d.CharacterName + ":\n\nSelected", tempShopCharacter, GUILayout.Height(((Screen.height / 8) * 5) - 20), GUILayout.Width((Screen.height / 10) * 5));
					}else{
						if (GUILayout.Button(d.CharacterName + ":\n\nUnlocked", tempShopCharacter, GUILayout.Height(((Screen.height / 8) * 5) - 20), GUILayout.Width((Screen.height / 10) * 5)))
						{
							c.SelectedCharacter = k;
							c.SaveCharacters();
						}
					}
				}else
				{
					// A locked tile shows current coins against the cost, e.g. "120 / 300". Buying
					// deducts the cost, unlocks the character by index, reports the achievement on
					// mobile and saves Settings.
					if (GUILayout.Button(d.CharacterName + "\n\n"  + Settings.Coins + " / " + d.Costs, tempShopCharacter, GUILayout.Height(((Screen.height / 8) * 5) - 20), GUILayout.Width((Screen.height / 10) * 5)))
					{
						if (Settings.Coins >= d.Costs)
						{
							Settings.Coins -= d.Costs;
							if (Util.isMobile()) { Social.ReportProgress("ACHIEVEMENT_ID_NEW_CHARACTER", 100.0, (bool success) => {});}
							c.UnlockCharacter(k);
							Settings.Save();
						}
					}
				}
				
				GUILayout.Space((Screen.width / 40));
			}
			
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
		
		else if (menuid == 29) { // Shop Blocks
			
			GUI.Label(new Rect(0, (Screen.height / 8), Screen.width, ((Screen.height / 10) * 2)), "Coins: " + Settings.Coins, LableStyle);

			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				Settings.Save();
				menuid = 3;
				scrollpos = Vector2.zero;
			}
			
			GUILayout.BeginArea(ShopArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos, false, false);
			GUILayout.BeginHorizontal();
			
			for (int k = 0; k < Blocks_Skript_Pref.blocks.Length; k++) {
				
				WallSpawn.BlockDefine d = Blocks_Skript_Pref.blocks[k];
				
				// The block's shop image is the background in every state, and only the text
				// colour changes on hover.
				GUIStyle tempShopBlock = new GUIStyle();
				tempShopBlock.normal.background = d.shopImage.texture;
				tempShopBlock.normal.textColor = Color.white;
				tempShopBlock.hover.background = d.shopImage.texture;
				tempShopBlock.hover.textColor = Color.red;
				tempShopBlock.active.background = d.shopImage.texture;
				tempShopBlock.active.textColor = Color.red;
				tempShopBlock.alignment = TextAnchor.UpperCenter;
				tempShopBlock.font = this.ButtonStyle.font;
				tempShopBlock.fontSize = 30;
				// Negative overflow draws the background 35 px inside the tile edge on each side.
				tempShopBlock.overflow = new RectOffset(-35,-35,-35,-35);
				tempShopBlock.wordWrap = true;
				
				if (d.unlocked)
				{
					
					// The chosen block style is kept in Settings as the index k.
					if (Settings.SelectedBlockStyle == k)
					{
						tempShopBlock.hover.textColor = Color.white;
						tempShopBlock.active.textColor = Color.white;
						GUILayout.Box(d.name + ":\n\nSelected", tempShopBlock, GUILayout.Height((Screen.height / 8) * 4), GUILayout.Width((Screen.height / 8) * 4));
					}else{
						if (GUILayout.Button(d.name + ":\n\nUnlocked", tempShopBlock, GUILayout.Height((Screen.height / 8) * 4), GUILayout.Width((Screen.height / 8) * 4)))
						{
							Settings.SelectedBlockStyle = k;
							Blocks_Skript_Pref.SaveBlocks();
						}
					}
					
				}else{
					
					// Buying marks the block unlocked, deducts its cost, and saves both blocks and
					// Settings.
					if (GUILayout.Button(d.name + "\n\n"  + Settings.Coins + " / " + d.costs, tempShopBlock, GUILayout.Height((Screen.height / 8) * 4), GUILayout.Width((Screen.height / 8) * 4)))
					{
						if (Settings.Coins >= d.costs)
						{
							Settings.Coins -= d.costs;
							d.unlocked = true;
							Blocks_Skript_Pref.SaveBlocks();
							Settings.Save();
						}
					}
					
				}
				GUILayout.Space(20);
				
			}
			
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
		
		else if (menuid == 30) { // Google Play Settings
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// sync_amount is -1 while idle; 0..5 shows progress out of 6 and 6 or more reads as
			// finished. Each leaderboard's answer advances it.
			if (sync_amount >= 0) {
				
				GUILayout.Box("Downloading GooglePlay Highscores: " + ((sync_amount < 6) ? sync_amount + " / 6" : "Finished!"), ButtonStyle, GUILayout.Height((Screen.height / 10)));
				
			} else if (GUILayout.Button("Download GooglePlay Highscores", ButtonStyle, GUILayout.Height((Screen.height / 10)))) {
				sync_amount = 0;
				// Util.DownloadHighscores receives a callback that adds one to sync_amount each
				// time it is invoked; the label above counts these calls toward 6.
				Util.DownloadHighscores(() => { sync_amount++; });
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				menuid = 1;
				// Leaving resets the counter, so the download button shows again on the next
				// visit.
				sync_amount = -1;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 100) // Singleplayer Gamemodes Classic
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// Highscores are read from PlayerPrefs keys built from the mode name, e.g.
			// "high_score_ClassicEasy"; a missing key reads as 0. Picking a mode switches to
			// screen 2, which loads the game.
			if (GUILayout.Button("Easy - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ClassicEasy.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicEasy;
				menuid = 2;
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("Medium - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ClassicMiddle.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicMiddle;
				menuid = 2;
			}
			
			GUILayout.Space(5);
			
			if (GUILayout.Button("Hard - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ClassicHard.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ClassicHard;
				menuid = 2;
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				menuid = 21;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 101) // Singleplayer Gamemodes Arcade
		{
			
			GUILayout.BeginArea(SettingsArea);
			scrollpos = GUILayout.BeginScrollView(scrollpos);
			
			// Same layout as the classic screen, using the three arcade modes and their own
			// highscore keys.
			if (GUILayout.Button("Easy - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ArcadeEasy.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeEasy;
				menuid = 2;
			}
			GUILayout.Space(5);
			
			if (GUILayout.Button("Medium - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ArcadeMiddle.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeMiddle;
				menuid = 2;
			}
			GUILayout.Space(5);
			
			if (GUILayout.Button("Hard - Highscore: " + PlayerPrefs.GetInt("high_score_" + GameManager.GameMode.ArcadeHard.ToString()), ButtonStyle, GUILayout.Height(Screen.height / 7)))
			{
				GameManager.CurrentGameMode = GameManager.GameMode.ArcadeHard;
				menuid = 2;
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				menuid = 21;
				scrollpos = Vector2.zero;
			}
		}
		
		else if (menuid == 1337) // ChangeLog
		{
			if (GUI.Button(new Rect(0, 0, (Screen.width / 4), (Screen.height / 10)), "Back", ButtonStyle))
			{
				menuid = 0;
				scrollpos = Vector2.zero;
			}
			
			// The changelog fills the width below the Back button's row and scrolls when the text
			// is longer than the area.
			GUILayout.BeginArea(new Rect(0, (Screen.height / 8), Screen.width, ((Screen.height / 15) * 13)));
			scrollpos = GUILayout.BeginScrollView(scrollpos, false, false);
			GUILayout.BeginVertical();
			
			GUILayout.Box(ChangeLog, ChangeLogBox);
			
			GUILayout.EndVertical();
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
		
		else
		{
			// Unknown screen ids fall back to the main screen.
			menuid = 0;
		}
		
	}
	
	void Update()
	{
		// The S key opens the online server list from any screen without a text field (the name,
		// server creation and LAN screens take it as a letter) but, unlike the menu button, does
		// not clear the old host list first.
		if (Input.GetKeyDown(KeyCode.S) && menuid != 9 && menuid != 26 && menuid != 27)
		{
			MasterServer.RequestHostList("WallFall_DevForce");
			MultiplayerData = MasterServer.PollHostList();
			menuid = 23;
		}
		
		// A one-finger drag scrolls the shared scroll view. Touch y is flipped to GUI coordinates,
		// where the origin is top-left, and the finger's movement is subtracted so content follows
		// the finger: moving up 30 px lowers GUI y by 30 and raises scrollpos.y by 30. Any other
		// touch count resets oldtouchpos, whose zero value marks the first frame of a drag.
		if (Input.touchCount == 1) {
			Vector2 touchpos = Input.GetTouch(0).position;
			touchpos.y = Screen.height - touchpos.y;
			if (oldtouchpos == Vector2.zero) { oldtouchpos = touchpos; }
			scrollpos = scrollpos - new Vector2((touchpos.x - oldtouchpos.x), (touchpos.y - oldtouchpos.y));
			oldtouchpos = touchpos;
		}else {
			oldtouchpos = Vector2.zero;
		}
	}
	
	private int sync_amount = -1;
	private Vector2 oldtouchpos = Vector2.zero;
	
	/// <summary>
	/// Body for the loading window, which shows only its title.
	/// </summary>
	public void EmptyFunction(int windowid) { }
	
	/// <summary>
	/// Fills the hint window for HintID: 1 to 3 describe game modes, 100 reports a failed
	/// connection, and 0 hides the window. Close resets both fields.
	/// </summary>
	public void DrawHintMenu(int windowid){
		scrollpos = GUILayout.BeginScrollView(scrollpos);
		
		if (HintID == 0) { ShowHint = false; }
		if (HintID == 1) { GUILayout.Label("Der klassische Modus:\nLangsam und ohne Pickups", LableStyle); }
		if (HintID == 2) { GUILayout.Label("Der Arcade-Modus:\nSammle Pickups und nutze sie zu deinem Vorteil!", LableStyle); }
		if (HintID == 3) { GUILayout.Label("Der Hardcore-Modus:\nWie der klassische Modus, nur schneller und schwerer!", LableStyle); }
		if (HintID == 100) { GUILayout.Label("Fehler beim Verbinden zum Server!", LableStyle); }
		
		if (GUILayout.Button("Close", ButtonStyle, GUILayout.Height((Screen.height / 10))))
		{
			HintID = 0;
			ShowHint = false;
		}
		
		GUILayout.EndScrollView();
	}
	
	/// <summary>
	/// Runs on both sides. The server first broadcasts the newcomer with no destination, which is
	/// how the newcomer adds its own name. It then sends each existing entry and the slot limit
	/// addressed to the newcomer by name, and adds the name locally only afterwards, so its loop
	/// never sees it. On a client, an empty destination means every client adds the name; otherwise
	/// only a client whose multiplayer name equals the destination adds it.
	/// </summary>
	[RPC]
	public void PlayerJoined(string playername, string dest_player)
	{
		if (Network.isServer)
		{
			network_View.RPC("PlayerJoined",RPCMode.Others,playername,string.Empty);
			
			bool SendHost = false;
			foreach (string s in ConnectedPlayers)
			{
				// Entries are sent as listed, the host's with its " (Host)" suffix; a name equal to
				// the newcomer's is skipped once so the joiner is not sent to themselves.
				if (s != playername || SendHost)
				{
					network_View.RPC("PlayerJoined",RPCMode.Others,s,playername);
				}else{
					SendHost = true;
				}
			}
			
			network_View.RPC("SetMaxSlots", RPCMode.Others, Network.maxConnections, playername);
			
			ConnectedPlayers.Add(playername);
		}else{
			
			if (dest_player != string.Empty)
			{
				if (dest_player == Settings.multiplayer_name)
				{
					ConnectedPlayers.Add(playername);
				}
			}else{
				ConnectedPlayers.Add(playername);
			}
			
		}
	}
	
	/// <summary>
	/// Only a client whose multiplayer name matches stores the value; with maxConnections 7, its
	/// room later shows 8 slots.
	/// </summary>
	[RPC]
	public void SetMaxSlots(int slots, string dest_player)
	{
		if (dest_player == Settings.multiplayer_name) { ServerSlots = slots; }
	}
	
	/// <summary>
	/// PlayerLeaved removes the name on the server, then relays it to the clients.
	/// </summary>
	[RPC]
	public void PlayerLeaved(string playername,string dest_player)
	{
		if (Network.isServer)
		{
			// List.Remove drops only the first matching entry, and the name is then relayed to
			// clients with no destination so each one removes it too.
			ConnectedPlayers.Remove(playername);
			network_View.RPC("PlayerLeaved",RPCMode.Others, playername, string.Empty);
		}else{
			
			if (dest_player != string.Empty)
			{
				if (dest_player == Settings.multiplayer_name)
				{
					ConnectedPlayers.Remove(playername);
				}
			}else{
				ConnectedPlayers.Remove(playername);
			}
			
		}
	}
	
	/// <summary>
	/// Sent by the host. Only clients act on it, because the host loads the scene itself in
	/// StartServerWideGame.
	/// </summary>
	[RPC]
	public void StartGame()
	{
		if (Network.isClient)
		{
			Application.LoadLevel("game");
		}
	}
	
	/// <summary>
	/// Unity calls this on the client after a connection succeeds; the client then sends its name
	/// so the server's PlayerJoined can share the list.
	/// </summary>
	void OnConnectedToServer()
	{
		if (Network.isClient)
		{
			network_View.RPC("PlayerJoined",RPCMode.Server,Settings.multiplayer_name,string.Empty);
		}
	}
	
	/// <summary>
	/// If the application closes while connected as a client, the server is told first so it drops
	/// the name.
	/// </summary>
	void OnApplicationQuit()
	{
		if (Network.isClient)
		{
			network_View.RPC("PlayerLeaved",RPCMode.Server,Settings.multiplayer_name,string.Empty);
		}
	}
	
	/// <summary>
	/// The RPC goes out before the host loads the scene, because loading replaces this menu and its
	/// NetworkView.
	/// </summary>
	public void StartServerWideGame()
	{
		network_View.RPC("StartGame",RPCMode.Others);
		Application.LoadLevel("game");
	}
	
	/// <summary>
	/// Unity calls this when Network.Connect fails; the hint window then shows the connection error
	/// over the current screen.
	/// </summary>
	void OnFailedToConnect()
	{
		ShowHint = true;
		HintID = 100;
	}
	
}

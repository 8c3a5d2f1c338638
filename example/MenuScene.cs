// The host's "menu" scene, built in code: the uGUI menu (MenuNavigation, the default) or the
// immediate-mode one (MainMenu), as Host.Menu says. Only what the scripts look up by name or read
// through their inspector fields, wired as a scene's inspector wires it; art is blank placeholders.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
	/// <summary>
	/// The object that Button, Dropdown and Slider bind their listeners to. Navigation and
	/// Immediate each set it before calling those helpers, so a helper called earlier would bind to
	/// the previous value or to null.
	/// </summary>
	static Object target;

	public static void Build()
	{
		// Host.Menu comes from the --menu option. Any other value throws an ArgumentException,
		// which Program.Main prints before returning 2 once the exception reaches it.
		if (Host.Menu == "MainMenu") Immediate();
		else if (Host.Menu == "MenuNavigation") Navigation();
		else throw new System.ArgumentException("unknown menu " + Host.Menu);
	}

	static void Navigation()
	{
		var menu = new GameObject("Menu").AddComponent<MenuNavigation>();
		target = menu;
		// The CharacterManager is an ordinary scene object, not a prefab, so loading the next
		// scene destroys it with the rest of the scene.
		menu.characters = Prefabs.CharacterManager();
		menu.pickupPref = Prefabs.Pickup;
		menu.wallspawnPref = Prefabs.BlockSpawn;
		// Each name after the first must be a private instance field on the script. If one is
		// missing, GetField returns null and ShopButton throws on SetValue.
		menu.CharacterButtonPref = ShopButton<CharacterButton>("CharacterButton", "CharacterNameText", "CharacterStatusText", "CharacterImage");
		menu.BlockButtonPref = ShopButton<BlockButton>("BlockButton", "BlockNameText", "BlockStatusText", "BlockImage");
		menu.PickupButtonPref = ShopButton<PickupButton>("PickupButton", "PickupNameText", "PickupLevelText", "PickupCostText", "PickupImage", "CoinImage");

		// UI with a null parent gives a root object. The four panels hang under the canvas, and
		// allMenuPanels lists them in the order main, play, settings, shop.
		Transform canvas = UI("Canvas", null).transform;
		Transform main = UI("MainPanel", canvas).transform, play = UI("PlayPanel", canvas).transform;
		Transform settings = UI("SettingsPanel", canvas).transform, shop = UI("ShopPanel", canvas).transform;
		menu.initalPanel = main;
		menu.allMenuPanels = new[] { main, play, settings, shop };

		Label(main, "CoinDisplay");
		Button(main, "Play", "ShowPanel", play);
		Button(main, "Settings", "ShowPanel", settings);
		Button(main, "Shop", "ShowPanel", shop);
		// Kept so that windowsOnly below can list the Exit button.
		Transform exit = Button(main, "Exit", "ExitGame").transform;
		Transform services = UI("PlayServices", main).transform;
		Button(services, "Leaderboard", "OpenLeaderboard");
		Button(services, "Achievements", "OpenAchievements");

		Dropdown(play, "ClassicBox");
		Dropdown(play, "ArcadeBox");
		// With a null method, Button adds no listener. The line after it then binds StartGameMode
		// with the button itself as its argument, just as each Dropdown passes itself.
		Button fit = Button(play, "FitTheGap", null);
		fit.onClick.AddPersistentListener(menu, "StartGameMode", fit);
		Button(play, "Back", "GoToInitialMenu");

		// The lone null is taken as the params array itself, not as an array holding one null. So
		// args is null in Button, and NextQualitySettings receives the button's own label Text.
		// ToggleFrameLimiter, ToggleScoreLine, ToggleMusic, ToggleEffects, ToggleFPS and
		// SyncScores get theirs the same way.
		Button(settings, "GraphicsButton", "NextQualitySettings", null);
		Transform limiter = Button(settings, "FrameLimiter", "ToggleFrameLimiter", null).transform;
		Button(settings, "ShowScoreLine", "ToggleScoreLine", null);
		Transform music = Button(settings, "MusicButton", "ToggleMusic", null).transform;
		Transform effects = Button(settings, "EffectsButton", "ToggleEffects", null).transform;
		Transform musicBox = Label(settings, "MusicBox").transform, musicSlider = Slider(settings, "MusicSlider", "SetMusicVolume");
		Transform effectsBox = Label(settings, "EffectsBox").transform, effectsSlider = Slider(settings, "EffectsSlider", "SetEffectsVolume");
		Button(settings, "ShowFPS", "ToggleFPS", null);
		// The input field shows its text through a Text child. onEndEdit passes SetMultiplayername
		// that Text component, not the typed string.
		var name = UI("MultiplayerNameBox", settings).AddComponent<InputField>();
		name.textComponent = UI("Text", name.transform).AddComponent<Text>();
		name.onEndEdit.AddPersistentListener(menu, "SetMultiplayername", name.textComponent);
		Label(settings, "ControlBox");
		string[] modes = { "Keyboard", "Touch-Buttons", "G-Sensor", "Swipe" };
		var modeButtons = new Transform[4];
		// Each mode button passes its index i as the argument: 0 Keyboard, 1 Touch-Buttons, 2
		// G-Sensor, 3 Swipe. windowsOnly and phoneOnly below pick buttons by these indices.
		for (int i = 0; i < 4; i++) modeButtons[i] = Button(settings, modes[i], "SetInputMode", i).transform;
		Transform sync = Button(settings, "DownloadScores", "SyncScores", null).transform;
		Button(settings, "Save", "SaveSettings");
		// This Back button gets two persistent listeners, added in the order SaveSettings then
		// GoToInitialMenu.
		Button back = Button(settings, "Back", "SaveSettings");
		back.onClick.AddPersistentListener(menu, "GoToInitialMenu");
		GameObject dev = UI("DevPanel", canvas);
		Button(dev.transform, "200 Coins", "SetCoins", 200);
		Button(dev.transform, "Badass Doctor", "DoItBadAssDoctorLike");
		Button(dev.transform, "Update Shop", "UpdateShopButtons");
		// The panel is built with its buttons and then hidden. GameObject.Find and
		// FindObjectsOfType skip inactive objects, so the host's click reports "no button 200
		// Coins" until something activates the panel.
		dev.SetActive(false);
		menu.devPanel = dev.transform;

		Label(shop, "CoinDisplay");
		UI("CharacterList", shop);
		UI("BlockStyleList", shop);
		UI("PickupList", shop);
		Button(shop, "Back", "GoToInitialMenu");

		menu.showWhenPlayService = new[] { services, sync };
		menu.windowsOnly = new[] { exit, limiter, musicBox, musicSlider, effectsBox, effectsSlider, modeButtons[0] };
		menu.phoneOnly = new[] { music, effects, modeButtons[2], modeButtons[3] };
	}

	static void Immediate()
	{
		// The NetworkView component is added alongside MainMenu on the same object.
		var menu = new GameObject("MainMenu", typeof(NetworkView)).AddComponent<MainMenu>();
		// Every public GUIStyle field of MainMenu gets a style named after the field, so a new
		// style field needs no line of its own here.
		foreach (FieldInfo field in typeof(MainMenu).GetFields())
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(menu, new GUIStyle(field.Name));
		// ScrollView and skin hold the same GUISkin instance.
		menu.ScrollView = menu.skin = new GUISkin();
		menu.background = new Texture2D("Background");
		menu.logo = new Texture2D("Logo");
		menu.Pickup_Pref = Prefabs.Pickup;
		menu.Blocks_Pref = Prefabs.BlockSpawn;
		menu.ChangeLog = "Version 1.1\n- Fit the gap mode\n- Block styles in the shop";
		Prefabs.CharacterManager();

		var functions = UI("Functions", null).AddComponent<Functions>();
		// From here on, buttons call methods on Functions instead of the menu.
		target = functions;
		functions.CoinWishAmount = 5000;
		// The argument is the field's value when the button is built, 5000 here. Changing
		// CoinWishAmount later does not change what the button passes.
		Button(functions.transform, "Set Money", "SetMoney", functions.CoinWishAmount);
		Button(functions.transform, "Reset All", "ResetAll");
	}

	static GameObject UI(string name, Transform parent)
	{
		GameObject go = GameObject.CreateUI(name);
		// SetParent with worldPositionStays false keeps the new object's local position at zero
		// under its parent.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static Text Label(Transform parent, string name)
	{
		return UI(name, parent).AddComponent<Text>();
	}

	/// <summary>A button with a Label child showing its name; a null argument passes the label itself.</summary>
	static Button Button(Transform parent, string name, string method, params object[] args)
	{
		GameObject go = UI(name, parent);
		var button = go.AddComponent<Button>();
		// The host's click finds uGUI buttons by object name or by this first child Text, so both
		// forms of the name match.
		Text label = Label(go.transform, "Label");
		label.text = name;
		if (args == null) args = new object[] { label };
		if (method != null) button.onClick.AddPersistentListener(target, method, args);
		return button;
	}

	static void Dropdown(Transform parent, string name)
	{
		var dropdown = UI(name, parent).AddComponent<Dropdown>();
		dropdown.captionText = Label(dropdown.transform, "Label");
		// Every dropdown calls StartGameMode and passes itself.
		dropdown.onValueChanged.AddPersistentListener(target, "StartGameMode", dropdown);
	}

	static Transform Slider(Transform parent, string name, string method)
	{
		var slider = UI(name, parent).AddComponent<Slider>();
		// Only the upper bound is set. The slider passes itself to the method, not its value.
		slider.maxValue = 100;
		slider.onValueChanged.AddPersistentListener(target, method, slider);
		return slider.transform;
	}

	/// <summary>A shop button prefab: its own Image and Button (calling its ButtonPressed), and a
	/// child for each serialized Text or Image field the script names, Texts first.</summary>
	static GameObject ShopButton<T>(string name, params string[] fields) where T : MonoBehaviour
	{
		// Built as a prefab, the button and its children stay out of the scene and never wake. The
		// menu gets a copy only by instantiating it.
		return Engine.BuildPrefab(() =>
		{
			GameObject go = UI(name, null);
			Image image = go.AddComponent<Image>();
			T script = go.AddComponent<T>();
			go.AddComponent<Button>().onClick.AddPersistentListener(script, "ButtonPressed");
			// T must have a private instance field named ButtonImage. The Image on the root itself
			// is assigned to it.
			typeof(T).GetField("ButtonImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, image);
			foreach (string field in fields)
			{
				FieldInfo f = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
				// The child's component type is the field's own type, so a Text field gets a Text
				// child and an Image field an Image child. Each child is named after its field.
				f.SetValue(script, UI(field, go.transform).AddComponent(f.FieldType));
			}
			return go;
		});
	}
}

/*
 * Drives the default uGUI menu through HostRun and reads the printed UI elements by name. Runs
 * share a prefs file whenever a test checks what a later run reads back. Typing 13061998 on the
 * settings panel adds a 200 Coins button. Shop prices follow the status texts: Ninja 50, Robot
 * 100, Wood 30, Gold 80, and the upgrades 20 and then 40. Green or red marks whether the current
 * coins cover a price.
 */
using Xunit;

// The uGUI menu (the default --menu), driven as a player drives it.
public class MenuNavigationTests
{
	/// <summary>Runs the host into the menu on these prefs and returns its whole output.</summary>
	static string Menu(string prefs, string commands, params string[] options)
	{
		// Only the first two extra options are passed on, so a caller can add at most one option
		// pair, such as the platform.
		return HostRun.Run("key Space 0.1\n" + commands, options.Length > 0 ? new[] { "--prefs", prefs, options[0], options[1] } : new[] { "--prefs", prefs });
	}

	[Fact]
	public void OpeningFillsLabelsHighscoresAndOneShopButtonPerItem()
	{
		// On this desktop run the stored ControlMode of 3 still shows as Keyboard.
		string prefs = HostRun.Written("int high_score_ArcadeMiddle 42\nint high_score_FitTheGap 7\nint ControlMode 3\nint Current_Coins 60\n");
		string output = Menu(prefs, "screen\nclick Play\nscreen\nclick Back\nclick Settings\nscreen\nclick Back\nclick Shop\nscreen\n");
		string[] screens = output.Split("scene menu\n");
		Assert.Equal("ui-text CoinDisplay: Coins: 60\nui-button Play\nui-text Label: Play\nui-button Settings\nui-text Label: Settings\nui-button Shop\nui-text Label: Shop\nui-button Exit\nui-text Label: Exit\n", screens[1]);
		Assert.Contains("ArcadeBox: 0 [Arcade Easy - Highscore: 0 | Arcade Medium - Highscore: 42 | Arcade Hard - Highscore: 0]\nui-text Label: Arcade\n", screens[2]);
		Assert.Contains("ClassicBox: 0 [Classic Easy - Highscore: 0 | Classic Medium - Highscore: 0 | Classic Hard - Highscore: 0]\nui-text Label: Classic\n", screens[2]);
		Assert.Contains("Label: Fit the gap - Highscore: 7", screens[2]);
		// The settings defaults read from an empty prefs entry: Good graphics, music at 0% and the
		// name Player.
		foreach (string shown in new[] { "Graphics: Good", "Framelimiter: Off", "Reached Height Line: Off", "MusicBox: Music: 0%", "ui-slider MusicSlider: 0", "Show FPS: Off", "MultiplayerNameBox: Player", "ControlBox: Keyboard" })
			Assert.Contains(shown, screens[3]);
		Assert.Equal(new[] { "Runner", "Ninja", "Robot", "Stone", "Wood", "Gold", "Jump Boost (green)", "Speed Boost (green)" },
			System.Array.ConvertAll(System.Array.FindAll(screens[4].Split('\n'), l => l.Contains("NameText: ")), l => l.Substring(l.IndexOf(": ") + 2)));
		// With 60 coins, Ninja's price of 50 is shown green and Robot's price of 100 red.
		Assert.Contains("Ninja\nui-text CharacterStatusText: Locked\\nCosts: 50 (green)", screens[4]);
		Assert.Contains("Robot\nui-text CharacterStatusText: Locked\\nCosts: 100 (red)", screens[4]);
	}

	[Fact]
	public void PanelsShowOneAtATimeAndCoinDisplaysRefresh()
	{
		string prefs = HostRun.NewPrefs();
		// The 200 Coins button sets the coins, and both the main menu and the shop then show 200.
		string output = Menu(prefs, "click Play\nscreen\nclick Back\nclick Settings\ntype 13061998\nclick 200 Coins\nscreen\nclick Back\nscreen\nclick Shop\nscreen\n");
		string[] screens = output.Split("scene menu\n");
		Assert.StartsWith("ui-dropdown ClassicBox", screens[1]);
		Assert.DoesNotContain("Play", screens[1]);
		Assert.StartsWith("ui-button GraphicsButton", screens[2]);
		Assert.StartsWith("ui-text CoinDisplay: Coins: 200\nui-button Play", screens[3]);
		Assert.StartsWith("ui-text CoinDisplay: Coins: 200\nui-button CharacterButton", screens[4]);
	}

	[Fact]
	public void SettingsChangeTheirLabelsAndAreKeptAcrossRuns()
	{
		string prefs = HostRun.NewPrefs();
		// The 42.6 slide shows as 43%. Exit ends the program, so the final screen command never
		// prints.
		string output = Menu(prefs, "click Settings\nclick GraphicsButton\nclick FrameLimiter\nclick ShowScoreLine\nslide 1 42.6\nslide 2 80\nclick ShowFPS\n" +
			"click Touch-Buttons\ntype 13061998\nscreen\ntype Alice\nclick Back\nclick Exit\nscreen\n");
		// Exactly one menu screen is printed: the screen taken before Exit.
		Assert.Single(output.Split("scene menu")[1..]);
		foreach (string shown in new[] { "Graphics: Fastest", "Framelimiter: On", "Music: 43%", "Effects: 80%", "ui-button 200 Coins" })
			Assert.Contains(shown, output);
		// The next run reads the name Alice, not the code, so the 200 Coins button stays hidden.
		string next = HostRun.Last(Menu(prefs, "click Settings\nscreen\n"));
		foreach (string shown in new[] { "Framelimiter: On", "Reached Height Line: On", "MusicBox: Music: 43%", "ui-slider MusicSlider: 43", "EffectsBox: Effects: 80%", "Show FPS: On", "MultiplayerNameBox: Alice", "ControlBox: Touch-Buttons" })
			Assert.Contains(shown, next);
		Assert.DoesNotContain("200 Coins", next);
	}

	[Fact]
	public void DevPanelSetsCoinsRecoloursTheShopAndSelectsTheDoctor()
	{
		string prefs = HostRun.NewPrefs();
		// After the 200 Coins click, Gold's price of 80 stays red until Update Shop redraws the
		// shop.
		string output = Menu(prefs, "click Settings\ntype 13061998\nclick Back\nclick Shop\nclick 200 Coins\nscreen\nclick Update Shop\nscreen\nclick Badass Doctor\n");
		string[] screens = output.Split("scene menu\n");
		Assert.Contains("Costs: 80 (red)", screens[1]);
		Assert.Contains("Costs: 80 (green)", screens[2]);
		Assert.Contains("Runner\nui-text CharacterStatusText: Selected", screens[2]);
		// Badass Doctor takes the selection, so the next run shows Runner as only unlocked.
		Assert.Contains("Runner\nui-text CharacterStatusText: Unlocked", HostRun.Last(Menu(prefs, "click Shop\nscreen\n")));
	}

	[Fact]
	public void ShopBuysWhatTheCoinsCoverSelectsAndKeepsItAcrossRuns()
	{
		string prefs = HostRun.Written("int Current_Coins 180\n");
		// Trace: 180 − Ninja 50 − Jump 20 − Jump 40 = 70. Robot at 100 fails, Wood at 30 leaves
		// 40, and Gold at 80 fails. Speed 20 leaves 20, and the maxed Jump Boost costs nothing
		// more.
		string output = Menu(prefs, "click Shop\nclick Ninja\nclick Ninja\nclick Jump Boost\nclick Jump Boost\nclick Robot\nclick Wood\nclick Wood\nclick Gold\nclick Speed Boost\nclick Jump Boost\nscreen\n");
		string[] expected = { "CoinDisplay: Coins: 20", "Runner\nui-text CharacterStatusText: Unlocked (green)", "Ninja\nui-text CharacterStatusText: Selected",
			"Robot\nui-text CharacterStatusText: Locked\\nCosts: 100 (red)", "Stone\nui-text BlockStatusText: Unlocked", "Wood\nui-text BlockStatusText: Selected",
			"Gold\nui-text BlockStatusText: Locked\\nCosts: 80 (red)", "Jump Boost\nui-text PickupLevelText: Max", "Speed Boost (red)\nui-text PickupLevelText: 2 / 3 (red)\nui-text PickupCostText: 40 x (red)" };
		// The same states must appear at the end of this run and in a new run on the same prefs
		// file.
		foreach (string run in new[] { output, Menu(prefs, "click Shop\nscreen\n") })
			foreach (string shown in expected) Assert.Contains(shown, run);
	}

	[Fact]
	public void ModesStartFromTheDropdownsAndFitTheGapButOtherIndexesDoNothing()
	{
		string prefs = HostRun.NewPrefs();
		// Fresh does not reset the game mode, so this preset lets the asserts tell which choice
		// actually changed it.
		GameManager.CurrentGameMode = GameManager.GameMode.ClassicEasy;
		// Index 3 and index -1 leave the menu in place; only index 2 on ArcadeBox starts the game,
		// in ArcadeHard.
		string output = Menu(prefs, "click Play\nchoose ArcadeBox 3\nchoose ClassicBox -1\nscreen\nchoose ArcadeBox 2\nscreen\n");
		Assert.Contains("scene menu\nui-dropdown ClassicBox", output);
		Assert.StartsWith("scene game", HostRun.Last(output));
		Assert.Equal(GameManager.GameMode.ArcadeHard, GameManager.CurrentGameMode);
		Menu(prefs, "click Play\nchoose ClassicBox 1\n");
		Assert.Equal(GameManager.GameMode.ClassicMiddle, GameManager.CurrentGameMode);
		Assert.StartsWith("scene game", HostRun.Last(Menu(prefs, "click Play\nclick FitTheGap\nscreen\n")));
		Assert.Equal(GameManager.GameMode.FitTheGap, GameManager.CurrentGameMode);
	}

	[Fact]
	public void AndroidOffersOnOffAudioAndTouchModesAndNoExit()
	{
		string prefs = HostRun.NewPrefs();
		string output = Menu(prefs, "screen\nclick Settings\nclick MusicButton\nclick G-Sensor\nscreen\n", "--platform", "Android");
		Assert.DoesNotContain("Exit", output);
		string settings = HostRun.Last(output);
		foreach (string shown in new[] { "Music: On", "Effects: Off", "ControlBox: G-Sensor", "ui-button Swipe" }) Assert.Contains(shown, settings);
		// Android replaces the sliders and the keyboard control with buttons and has no
		// framelimiter.
		foreach (string hidden in new[] { "Slider", "Keyboard", "Framelimiter" }) Assert.DoesNotContain(hidden, settings);
		// A fresh Android prefs file defaults the control to Touch-Buttons.
		Assert.Contains("ControlBox: Touch-Buttons", HostRun.Last(Menu(HostRun.NewPrefs(), "click Settings\nscreen\n", "--platform", "Android")));
	}

	[Fact]
	public void AnEmptyNameIsStoredButReadBackAsPlayer()
	{
		string prefs = HostRun.NewPrefs();
		// An empty typed name is saved and shown as empty in this run, but the next run reads it
		// back as Player.
		Assert.Contains("MultiplayerNameBox: \n", HostRun.Last(Menu(prefs, "click Settings\ntype\nclick Save\nscreen\n")));
		Assert.Contains("MultiplayerNameBox: Player", HostRun.Last(Menu(prefs, "click Settings\nscreen\n")));
	}
}

/*
 * Drives the immediate-mode menu through HostRun and checks the printed screens. Each test writes
 * or creates a prefs file, so a later run on the same file shows what an earlier run saved.
 * Several tests split the output on the menu's header lines so they can check one screen per
 * index. The coin figures in the shop tests follow the prices the screens show: Ninja 50, Robot
 * 100, Wood 30, Gold 80, and each upgrade 20 and then 40.
 */
using Xunit;

// The immediate-mode menu (--menu MainMenu) and the Functions buttons in its scene.
public class MainMenuTests
{
	/// <summary>
	/// The Space press skips the intro splash, so every command that follows acts on the menu, and
	/// the platform defaults to a desktop player.
	/// </summary>
	static string Menu(string prefs, string commands, string platform = "WindowsPlayer")
	{
		return HostRun.Run("key Space 0.1\n" + commands, "--menu", "MainMenu", "--prefs", prefs, "--platform", platform);
	}

	[Fact]
	public void SetMoneyStoresTheCoinsAndResetAllLocksTheCharacters()
	{
		// With 60 coins the first Ninja click buys it (60 − 50) and the second selects it.
		string prefs = HostRun.Written("int Current_Coins 60\n");
		Assert.Contains("box Ninja:\\n\\nSelected", Menu(prefs, "click Shop\nclick Characters\nclick Ninja\nclick Ninja\nscreen\n"));
		// This run only writes the prefs file; the next run reads back 5000 coins and a Ninja that
		// is locked again, with Runner selected.
		Menu(prefs, "click Set Money\nclick Reset All\n");
		Assert.Contains("label Coins: 5000\nbutton Back\nbox Runner:\\n\\nSelected\nbutton Ninja\\n\\n5000 / 50", Menu(prefs, "click Shop\nclick Characters\nscreen\n"));
	}

	[Fact]
	public void MainScreenShowsLogoIconsAndModesAndExitEndsTheProgram()
	{
		// Exit Game ends the program, so the second screen command never prints and the whole
		// output is that single screen.
		string output = Menu(HostRun.NewPrefs(), "screen\nclick Exit Game\nscreen\n");
		Assert.Equal("scene menu\ntexture Background alpha=1.00\nbox texture Logo\nbutton SettingsGear\nbutton ChangeLogButton\nbutton Singleplayer\nbutton Shop\nbutton Exit Game\nbutton Multiplayer\nbutton LAN\n" +
			"ui-button Set Money\nui-text Label: Set Money\nui-button Reset All\nui-text Label: Reset All\n", output);
	}

	[Fact]
	public void SettingsScreensChangeAndBackSavesThem()
	{
		string prefs = HostRun.NewPrefs();
		// The long name is cut to its first 24 characters. Only an exact second typing of the code
		// adds Dev-Menü after Back, and 999999 sets the coins that the next run's shop shows.
		string output = Menu(prefs, "click SettingsGear\nscreen\nclick Display\nclick Graphics\nclick Framelimiter\nscreen\nclick Back\nclick Audio\nslide 1 51\nscreen\nclick Back\n" +
			"click Control\nclick Touch-Buttons\nscreen\nclick Back\nclick Multiplayer\ntype DEV_MENU_CODE and more than 24\nscreen\ntype DEV_MENU_CODE\nclick Back\nclick Dev-Menü\nscreen\nclick 999999\nclick Show FPS\nclick Back\n");
		string[] screens = output.Split("scene menu\ntexture Background alpha=1.00\n");
		Assert.StartsWith("button Display\nbutton Audio\nbutton Control\nbutton Multiplayer\nbutton Back", screens[1]);
		Assert.StartsWith("button Graphics: Fastest\nbutton Framelimiter: On", screens[2]);
		// The box above the slider still shows 50% in the same frame in which the slider reports
		// 51.
		Assert.StartsWith("box Musicvolume: 50%\nslider 51", screens[3]);
		Assert.StartsWith("box Touch-Buttons\nbutton Keyboard\nbutton Touch-Buttons\nbutton Back", screens[4]);
		Assert.StartsWith("box Multiplayer-Name\nfield DEV_MENU_CODE and more t\n", screens[5]);
		Assert.StartsWith("button 999999 Coins\nbutton 0 Coins\nbutton Lock Characters\nbutton UnLock Characters\nbutton Badass-Doktor-Mode\nbutton Show FPS: Off", screens[6]);
		// A new run on the same prefs file shows that Back saved every change made in the first
		// run.
		string next = Menu(prefs, "click SettingsGear\nclick Display\nscreen\nclick Back\nclick Multiplayer\nscreen\nclick Back\nclick Dev-Menü\nscreen\nclick Back\nclick Back\nclick Shop\nscreen\n");
		foreach (string shown in new[] { "Framelimiter: On", "field DEV_MENU_CODE\n", "Show FPS: On", "Coins: 999999" }) Assert.Contains(shown, next);
	}

	[Fact]
	public void ShopBuysUpgradesAndSelectsWhatTheCoinsCover()
	{
		// Trace: 180 − 50 for Ninja = 130; Jump 20 and then 40 reaches Max level; Speed 20 leaves
		// 50. Gold at 80 buys nothing, and Wood at 30 leaves 20.
		string prefs = HostRun.Written("int Current_Coins 180\n");
		string output = Menu(prefs, "click Shop\nclick Characters\nclick Ninja\nclick Ninja\nscreen\nclick Back\nclick Pickups\nclick Jump\nclick Jump\nclick Speed\nscreen\nclick Back\n" +
			"click Blocks\nclick Gold\nclick Wood\nscreen\nclick Wood\nclick Back\nclick Back\n");
		string[] screens = output.Split("scene menu\ntexture Background alpha=1.00\n");
		Assert.StartsWith("label Coins: 130\nbutton Back\nbutton Runner:\\n\\nUnlocked\nbox Ninja:\\n\\nSelected\nbutton Robot\\n\\n130 / 100", screens[1]);
		Assert.StartsWith("label Coins: 50\nbox Jump Boost - Max Level\nbutton Speed Boost (2 / 3) - Cost: 40", screens[2]);
		Assert.StartsWith("label Coins: 20\nbutton Back\nbox Stone:\\n\\nSelected\nbutton Wood:\\n\\nUnlocked\nbutton Gold\\n\\n20 / 80", screens[3]);
		// The second Wood click in the earlier run selected it, and the new run shows it still
		// selected.
		Assert.Contains("box Wood:\\n\\nSelected", Menu(prefs, "click Shop\nclick Blocks\nscreen\n"));
	}

	[Fact]
	public void SingleplayerShowsTheModesHighscoresThenLoadsTheGame()
	{
		// Highscores are stored under mode names, and ArcadeMiddle shows on the Medium button.
		string prefs = HostRun.Written("int high_score_ArcadeMiddle 42\nint high_score_ClassicHard 9\n");
		string output = Menu(prefs, "click Singleplayer\nscreen\nclick Classic\nscreen\nclick Back\nclick Arcade\nscreen\nclick Medium\nscreen\n");
		string[] screens = output.Split("scene ");
		Assert.Contains("button Classic\nbutton Arcade\nbutton Back", screens[1]);
		Assert.Contains("button Easy - Highscore: 0\nbutton Medium - Highscore: 0\nbutton Hard - Highscore: 9", screens[2]);
		Assert.Contains("button Easy - Highscore: 0\nbutton Medium - Highscore: 42\nbutton Hard - Highscore: 0", screens[3]);
		Assert.StartsWith("game\ntexture Background alpha=1.00\nwindow Loading Data", screens[4]);
		// Choosing Medium under Arcade sets the shared static game mode that the game scene reads.
		Assert.Equal(GameManager.GameMode.ArcadeMiddle, GameManager.CurrentGameMode);
	}

	[Fact]
	public void ChangelogShowsItsTextAndBackReturns()
	{
		string output = Menu(HostRun.NewPrefs(), "click ChangeLogButton\nscreen\nclick Back\nscreen\n");
		Assert.Contains("button Back\nbox Version 1.1\\n- Fit the gap mode\\n- Block styles in the shop\n", output);
		Assert.Contains("button SettingsGear", HostRun.Last(output));
	}

	[Fact]
	public void TheSKeyOpensTheServerListAndADragScrolls()
	{
		string output = Menu(HostRun.NewPrefs(), "click SettingsGear\nclick Multiplayer\nkey S 0.1\nscreen\nclick Back\nclick Back\nclick Shop\nkey S 0.1\nscreen\ntouch 600 300 0.2 0 10\nscreen\n");
		// On a screen with a text field the S is a typed letter.
		Assert.Contains("box Multiplayer-Name\nfield Player\n", output.Split("scene ")[1]);
		// From the shop screen, with no text field on it, S opens the server list.
		Assert.Contains("button No servers found\\nPress to refresh\nbutton Create Server", output);
		// The touch drag moves the list's scroll position to 0,90.
		Assert.Contains("scroll 0,90\nbutton No servers found", HostRun.Last(output));
	}

	[Fact]
	public void AndroidOffersOnOffAudioTouchModesAndSynchronizationButNoExit()
	{
		string prefs = HostRun.NewPrefs();
		// On Android, Audio offers on/off buttons in place of sliders, and one Music click turns
		// music on.
		string output = Menu(prefs, "screen\nclick SettingsGear\nscreen\nclick Audio\nclick Music\nscreen\nclick Back\nclick Control\nscreen\n", "Android");
		Assert.DoesNotContain("Exit Game", output);
		Assert.Contains("button Control\nbutton Synchronization\n", output);
		Assert.Contains("button Music: On\nbutton Effects: Off\nbutton Back", output);
		Assert.Contains("box Touch-Buttons\nbutton Touch-Buttons\nbutton G-Sensor\nbutton Swipe\nbutton Back", HostRun.Last(output));
	}

	[Fact]
	public void TooFewCoinsBuyNothingAndTheDevMenuNeedsItsCode()
	{
		// A fresh prefs file starts at 0 coins, and the partial code does not add the dev menu.
		string output = Menu(HostRun.NewPrefs(), "click SettingsGear\nclick Multiplayer\ntype DEV_MENU\nclick Back\nscreen\nclick Back\nclick Shop\nclick Characters\nclick Ninja\nscreen\nclick Back\nclick Pickups\nclick Jump\nscreen\n");
		Assert.DoesNotContain("Dev-Menü", output);
		// With no coins the Jump click does not buy anything, and the upgrade stays at level 1
		// with a cost of 20.
		Assert.Contains("label Coins: 0\nbutton Jump Boost (1 / 3) - Cost: 20", HostRun.Last(output));
		Assert.Contains("button Ninja\\n\\n0 / 50", output);
	}
}

/*
 * Checks the Play services reporting through a store file given with --social, whose lines are
 * written by HostRun.Written. Android runs sign in at start and can open Achievements and
 * Leaderboards windows from either menu. An iPhone run still writes reports to the store without
 * showing them, and a desktop run writes nothing at all. The download test merges leaderboard
 * scores into the stored highscores.
 */
using System.IO;
using Xunit;

// Play services on Android: sign-in, the lists, the reports and the highscore download.
public class SocialTests
{
	static string Android(string menu, string prefs, string social, string commands)
	{
		// The short wait after the splash gives the start-up sign-in a moment before the first
		// click.
		return HostRun.Run("key Space 0.1\nwait 0.1\n" + commands, "--menu", menu, "--prefs", prefs, "--social", social, "--platform", "Android");
	}

	[Fact]
	public void SignInAtStartThenTheButtonsShowWhatWasReported()
	{
		string social = HostRun.Written("achievement ACHIEVEMENT_ID_FIRST_COIN 100\nleaderboard LEADERBOARD_ID_ARCADE_HARD 31\n");
		string[] screens = Android("MenuNavigation", HostRun.NewPrefs(), social,
			"click Achievements\nscreen\nclick Dismiss\nscreen\nclick Leaderboard\nscreen\n").Split("scene menu\n");
		Assert.StartsWith("window Achievements\nlabel ACHIEVEMENT_ID_FIRST_COIN: 100\nbutton Dismiss\n", screens[1]);
		Assert.DoesNotContain("window", screens[2]);
		Assert.StartsWith("window Leaderboards\nlabel LEADERBOARD_ID_ARCADE_HARD: 31\n", screens[3]);
		Assert.Contains("window Leaderboards\nlabel LEADERBOARD_ID_ARCADE_HARD: 31\n",
			Android("MainMenu", HostRun.NewPrefs(), social, "click LeaderboardButton\nscreen\n"));
	}

	// Buys a character, a block style and an upgrade, then a Classic Hard run that takes a coin and dies (seed 5).
	const string ShopAndRun = "click Shop\nclick Ninja\nclick Wood\nclick Jump Boost\nclick Back\nclick Play\nchoose ClassicBox 2\nkey A 0.8\nwait 12\nclick BACK TO MAIN MENU\nwait 0.1\n";

	static string Run(string platform, string social, string commands)
	{
		// Each run starts with 180 coins and seed 5, so the shop purchases and the scripted run
		// give the same result every time.
		return HostRun.Run("key Space 0.1\n" + ShopAndRun + commands, "--prefs", HostRun.Written("int Current_Coins 180\n"), "--social", social, "--platform", platform, "--seed", "5");
	}

	[Fact]
	public void ShopBuysACoinFiftyCoinsAndTheRunsScoreAreReported()
	{
		string output = Run("Android", HostRun.NewPrefs(), "click Achievements\nscreen\nclick Dismiss\nclick Leaderboard\nscreen\n");
		Assert.Contains("window Achievements\nlabel ACHIEVEMENT_ID_CHARACTER_UNLOCK: 100\nlabel ACHIEVEMENT_ID_BLOCK_UNLOCK: 100\nlabel YOUR_BUY_ACHIEVEMENT_ID: 100\n" +
			"label ACHIEVEMENT_ID_FIRST_COIN: 100\nlabel ACHIEVEMENT_ID_50_COINS: 100\nbutton Dismiss\n", output);
		// The Classic Hard run's score of 1 is the reported leaderboard entry.
		Assert.StartsWith("scene menu\nwindow Leaderboards\nlabel LEADERBOARD_ID_CLASSIC_HARD: 1\nbutton Dismiss", HostRun.Last(output));
	}

	[Fact]
	public void IPhoneReportsWithoutSignInButNotCoinsAndADesktopReportsNothing()
	{
		string social = HostRun.NewPrefs();
		string output = Run("IPhonePlayer", social, "screen\n");
		Assert.DoesNotContain("Leaderboard", output);
		string kept = File.ReadAllText(social);
		Assert.Contains("LEADERBOARD_ID_CLASSIC_HARD\t1", kept);
		Assert.Contains("ACHIEVEMENT_ID_CHARACTER_UNLOCK", kept);
		// The iPhone store holds the score and the unlock achievements, but no coin achievement.
		Assert.DoesNotContain("COIN", kept);
		File.Delete(social);
		Run("WindowsPlayer", social, "");
		// The store file was deleted first, so its absence shows the desktop run wrote nothing.
		Assert.False(File.Exists(social));
	}

	[Fact]
	public void DownloadKeepsTheLeaderboardScoresThatBeatTheStoredHighscores()
	{
		string social = HostRun.Written("leaderboard LEADERBOARD_ID_CLASSIC_HARD 42\nleaderboard LEADERBOARD_ID_ARCADE_EASY 7\nleaderboard LEADERBOARD_ID_FIT_THE_GAP 5\n");
		string prefs = HostRun.Written("int high_score_ArcadeEasy 9\n");
		string output = Android("MenuNavigation", prefs, social, "click Settings\nclick DownloadScores\nscreen\nwait 0.2\nscreen\n");
		// Progress shows 1 / 6 right after the click and Finished! 0.2 seconds later.
		Assert.Contains("Label: Download GooglePlay Highscores: 1 / 6", output);
		Assert.Contains("Label: Download GooglePlay Highscores: Finished!", HostRun.Last(output));
		string play = HostRun.Last(Android("MenuNavigation", prefs, social, "click Play\nscreen\n"));
		// The board's 42 beats the stored 0 and is kept. Arcade Easy keeps its stored 9 over the
		// board's 7, and Fit the gap stays at 0 despite its board's 5.
		Assert.Contains("[Classic Easy - Highscore: 0 | Classic Medium - Highscore: 0 | Classic Hard - Highscore: 42]", play);
		Assert.Contains("[Arcade Easy - Highscore: 9 | Arcade Medium - Highscore: 0 | Arcade Hard - Highscore: 0]", play);
		Assert.Contains("Fit the gap - Highscore: 0", play);

		// An empty prefs file and the MainMenu Synchronization path give the same Classic Hard
		// result of 42.
		output = Android("MainMenu", HostRun.Written(""), social, "click SettingsGear\nclick Synchronization\nclick Download\nscreen\nwait 0.2\nscreen\nclick Back\nclick Back\nclick Singleplayer\nclick Classic\nscreen\n");
		Assert.Contains("box Downloading GooglePlay Highscores: 1 / 6", output);
		Assert.Contains("box Downloading GooglePlay Highscores: Finished!", output);
		Assert.Contains("button Hard - Highscore: 42", HostRun.Last(output));
	}
}

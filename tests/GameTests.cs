// The game through the host, each run started from the menu as a player starts it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays one or more scripted runs through the host and checks the printed output. It
/// then reads, through GameObject.Find, the objects and statics that the last run left behind.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Each start line names a box and a level from 0 to 2. Middle and ArcadeEasy use the arcade
	/// box, while Easy and Hard use the classic one.
	/// </summary>
	const string Easy = "choose ClassicBox 0", Middle = "choose ArcadeBox 1", Hard = "choose ClassicBox 2", ArcadeEasy = "choose ArcadeBox 0";

	// A player's run: a key skips the intro, Play opens the modes and the start line picks one.
	static string Play(string start, int seed, string commands, string prefs = null, string platform = "WindowsPlayer")
	{
		// Without a prefs file, each run gets a fresh one from HostRun.NewPrefs, so it starts with
		// no saved settings. Tests that need saves to carry over pass the same file to several
		// runs.
		return HostRun.Run("key Space 0.1\nclick Play\n" + start + "\n" + commands, "--prefs", prefs ?? HostRun.NewPrefs(), "--seed", seed.ToString(), "--platform", platform);
	}

	/// <summary>A PlayerPrefs file with these int settings ("key=value"), as earlier runs saved them.</summary>
	static string Prefs(params string[] ints)
	{
		string file = HostRun.NewPrefs();
		// Each "key=value" becomes a tab-separated line of kind, key and value, so "ControlMode=1"
		// gives "int\tControlMode\t1". Keys are not escaped and Open unescapes only the value, so
		// a key with a space, such as pickup.Jump Boost, arrives unchanged.
		File.WriteAllLines(file, ints.Select(i => "int\t" + i.Replace("=", "\t")));
		return file;
	}

	static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	static BlockGravity[] Blocks() { return UnityEngine.Object.FindObjectsOfType<BlockGravity>(); }

	[Fact]
	public void EachModeSetsTheDropIntervalAndFallSpeed()
	{
		// Each tuple holds a start line, the expected timeperbrick and the y of the first block
		// after 1 s. Higher levels have a shorter interval and a lower block: 8.04, 7.55 and 7.06.
		// The interval is compared to 4 decimal places.
		foreach (var (mode, interval, y) in new[] { (Easy, 2.999f, "8.04"), (Middle, 1.999f, "7.55"), (Hard, 1f, "7.06") })
		{
			Assert.Contains("Block(Clone) (-6.00, " + y, Play(mode, 1, "wait 1\nwhere Block(Clone)\n"));
			Assert.Equal(interval, Find<WallSpawn>("BlockSpawn").timeperbrick, 4);
		}
		string gap = Play("click FitTheGap", 1, "wait 1\nwhere Block(Clone)\nkey D 0.5\nwhere Player_Obj\nscreen\n");
		Assert.Contains("Block(Clone) (-7.00, 8.53", gap);
		Assert.Contains("Player_Obj (4.00, 0.40", gap);
		Assert.Contains("box Score: 0", HostRun.Last(gap));
		// The static score is -4 after this run, while the last screen shows Score: 0, so the two
		// are checked separately.
		Assert.Equal(-4, GameManager.Score);
	}

	[Fact]
	public void PiecesStackPerColumnInTheSelectedStyleAndSpeedUp()
	{
		// The saved style 2 must give every block the Gold sprite. Holding A for 1.4 s and then
		// waiting 20 s gives the spawner time to drop more than ten blocks and to speed up.
		Play("choose ClassicBox 1", 5, "key A 1.4\nwait 20\n", Prefs("SelectedBlockStyle=2"));
		BlockGravity[] blocks = Blocks();
		Assert.True(blocks.Length > 10);
		Assert.All(blocks, b => Assert.Equal("Gold", b.GetComponent<SpriteRenderer>().sprite.name));
		Assert.All(blocks, b => Assert.Contains(b.GetComponent<Renderer>().material.color, new[] { Color.yellow, new Color(1, 0.8f, 0) }));
		// Landed blocks are grouped by x, and each column's truncated heights must be exactly 0,
		// 1, 2 and upward with no gap or repeat. For example, three blocks at one x must sit at y
		// 0.x, 1.x and 2.x.
		foreach (var column in blocks.Where(b => b.hitground).GroupBy(b => b.transform.position.x))
			Assert.Equal(Enumerable.Range(0, column.Count()), column.Select(b => (int)b.transform.position.y).OrderBy(y => y));
		Assert.Contains(blocks, b => b.transform.parent.name == "DoubleBlock(Clone)");
		var spawn = Find<WallSpawn>("BlockSpawn");
		// After 20 s the drop interval has fallen below 2 and currentGravity has risen above 2.5.
		Assert.True(spawn.timeperbrick < 2 && spawn.currentGravity > 2.5f);
		// Seed 28's first drop lies left of the columns (offset 0): it is removed, not counted in column 1.
		Assert.Contains("Block(Clone) not found", Play(Easy, 28, "wait 1\nwhere Block(Clone)\n"));
	}

	[Fact]
	public void FitTheGapDropsRowsWithAGapSometimesHoldingACoinAndCountsThem()
	{
		string output = Play("click FitTheGap", 13, "wait 0.1\nwhere Pickup(Clone)\nwait 7\nscreen\nwait 16\n");
		Assert.Contains("Pickup(Clone) (0.00, 9.", output);
		// The last screen, taken 7 s in, must already show the coin from the gap row while the
		// score is still 0.
		Assert.Contains("box Score: 0\nbox Highscore: 0\nbox Coins: 1", HostRun.Last(output));
		// The expected static is written as the sum -5 + 5 + 1, which is 1. By the end of the run
		// no block is left.
		Assert.Equal(-5 + 5 + 1, GameManager.Score);
		Assert.Empty(Blocks());
	}

	[Fact]
	public void ThePlayerMovesByKeysTouchButtonsTiltAndSwipes()
	{
		string keys = Play(Easy, 1, "key D 0.5\nwhere Player_Obj\nkey W 0.3\nwhere Player_Obj\nwait 1\nkey Space 0.06\nwait 0.1\nwhere Player_Obj\nwait 1\nkey D 2\nwhere Player_Obj\n");
		// The positions follow in order. Holding D for 0.5 s gives x 2.50; holding W for 0.3 s
		// lifts the player to y 2.55; a 0.06 s tap of Space followed by 0.1 s leaves y at 1.70;
		// holding D for 2 s ends at x 7.00.
		Assert.Contains("(2.50, 0.40, 0.00)\nPlayer_Obj (2.50, 2.55, 0.00)\nPlayer_Obj (2.50, 1.70, 0.00)\nPlayer_Obj (7.00, 0.40", keys);
		Assert.Equal("Runner_walk", Find<Animator>("Player_Obj").state);
		// ControlMode 1 makes screen touches at the pixel points (90, 90), (270, 90) and (1190,
		// 90) move the player. The first two leave x at -1.50, and the third lifts y to 1.79.
		string touches = Play(Easy, 1, "touch 90 90 0.5\ntouch 270 90 0.2\nwhere Player_Obj\ntouch 1190 90 0.1\nwhere Player_Obj\n", Prefs("ControlMode=1"));
		Assert.Contains("(-1.50, 0.40, 0.00)\nPlayer_Obj (-1.50, 1.79", touches);
		Assert.Equal("Runner_jump", Find<Animator>("Player_Obj").state);
		// ControlMode 2 on Android steers by the tilt that the host sets. This sequence ends at x
		// 2.50.
		string tilt = Play(Easy, 1, "tilt 0.5\nwait 0.5\ntilt -0.05\nwait 0.5\nwhere Player_Obj\n", Prefs("ControlMode=2"), "Android");
		Assert.Contains("Player_Obj (2.50, 0.40", tilt);
		string swipes = Play(Easy, 1, "touch 1000 300 0.1\nwait 0.5\nwhere Player_Obj\ntouch 200 300 0.1\nwait 0.1\ntouch 200 300 0.1\nwait 0.5\nwhere Player_Obj\ntouch 640 300 0.1 0 30\nwhere Player_Obj\n", Prefs("ControlMode=3"), "Android");
		// The optional minus lets x print as -0.00, as a float just below zero or a negative zero
		// does when formatted.
		Assert.Matches(@"\(1\.10, 0\.40, 0\.00\)\nPlayer_Obj \(-?0\.00, 0\.40, 0\.00\)\nPlayer_Obj \(-?0\.00, 1\.40", swipes);
	}

	[Fact]
	public void StandingOnABlockAboveTheBestHeightScoresAndTheHudShowsIt()
	{
		string output = Play(Easy, 1, "wait 3\nscreen\nkey A 2\nkey Space 0.3\nkey D 0.2\nwait 0.5\nscreen\n",
			Prefs("ShowFPS=1", "ShowCurrentHeightLine=1", "high_score_ClassicEasy=1"));
		// On the first screen the saved best of 1 shows as Highscore: 1 while the score is 0. The
		// FPS label and the height line are drawn because of the prefs.
		Assert.Contains("box Highscore\nbox ScoreLine\nlabel FPS: 51\nbutton PauseButton\nbox Score: 0\nbox Highscore: 1\nbox Coins: 0", output);
		// After the player lands on a block, Score and Highscore both read 2, and the line box is
		// drawn as HighScoreLine instead of ScoreLine.
		Assert.Contains("box HighScoreLine\nlabel FPS: 51\nbutton PauseButton\nbox Score: 2\nbox Highscore: 2\nbox Coins: 0", HostRun.Last(output));
	}

	[Fact]
	public void PickupsFallRestExpireAndTakeEffect()
	{
		// With seed 5 the pickup rests at y -0.02 at 13 s and has gone by 15 s. Holding A for 0.8
		// s reaches it in time for the next run to show Coins: 1.
		Assert.Contains("Pickup(Clone) (-4.00, -0.02, 0.00)\nPickup(Clone) not found", Play(Easy, 5, "wait 13\nwhere Pickup(Clone)\nwait 2\nwhere Pickup(Clone)\n"));
		Assert.Contains("box Score: 1\nbox Highscore: 1\nbox Coins: 1", Play(Easy, 5, "key A 0.8\nwait 4\nscreen\n"));
		// With a saved Jump Boost level of 2, the jump reaches y 3.x. After another 9.5 s the last
		// screen ends at the Coins box, so the box 9 shown after Coins is gone.
		string boost = Play(ArcadeEasy, 5, "key A 0.8\nwait 3\nscreen\nkey Space 0.4\nwhere Player_Obj\nwait 9.5\nscreen\n", Prefs("pickup.Jump Boost=2"));
		Assert.Contains("box Coins: 0\nbox 9\n", boost);
		Assert.Contains("Player_Obj (-4.00, 3.", boost);
		Assert.EndsWith("box Coins: 0", HostRun.Last(boost));
		string shield = Play("choose ArcadeBox 2", 5, "wait 7.5\nkey D 0.4\nwait 4\nscreen\nkey D 0.2\nwait 1.5\nwhere Player_Obj\nscreen\nwait 5\nscreen\n");
		Assert.Contains("box Coins: 0\nbox Shield\n", shield);
		Assert.Contains("Player_Obj (3.00, 1.40, 0.00)\nscene game\nbutton ButtonLeft", shield);
		Assert.Contains("window GAME OVER", HostRun.Last(shield));
	}

	[Fact]
	public void ABlockOnTheHeadEndsTheRunAndSavesHighscoreCoinsAndDeaths()
	{
		// All three runs share one prefs file and each dies the same way with one coin. The saves
		// therefore add up to 3 coins and 3 deaths, while the best score stays 1.
		string prefs = HostRun.NewPrefs(), dying = "key A 0.8\nwait 12\n";
		string first = Play(Hard, 5, dying + "screen\n", prefs);
		Assert.EndsWith("window GAME OVER\nlabel YOUR SCORE: 1\\nHIGHSCORE: 1\\nCoins: 1\nbutton BACK TO MAIN MENU\nbutton RESTART", HostRun.Last(first));
		Assert.Equal("Runner_death", Find<Animator>("Player_Obj").state);
		Assert.Equal("game over", Find<AudioSource>("Audio Source").lastOneShot.name);
		Assert.Contains("box Score: 0\nbox Highscore: 1", Play(Hard, 5, dying + "click RESTART\nscreen\n", prefs));
		string menu = Play(Hard, 5, dying + "click BACK TO MAIN MENU\nscreen\nclick Play\nscreen\n", prefs);
		Assert.Contains("scene menu\nui-text CoinDisplay: Coins: 3", menu);
		Assert.Contains("Classic Hard - Highscore: 1]", HostRun.Last(menu));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("high_score_ClassicHard\t1\n", saved);
		Assert.Contains("Current_Coins\t3\n", saved);
		Assert.Contains("DeathCounter\t3\n", saved);
	}

	[Fact]
	public void PauseHoldsTheGameAndItsRestartAndExitAreConfirmedWithoutKeepingTheRunsCoins()
	{
		string output = Play(Easy, 5, "key A 0.8\nwait 4\nkey Space 0.2\nclick PauseButton\nscreen\nwhere Player_Obj\nwait 1\nwhere Player_Obj\n" +
			"click Resume\nwait 1\nwhere Player_Obj\nclick PauseButton\nclick Restart\nscreen\nclick Abort\nscreen\nclick PauseButton\nclick Restart\nclick Continue\nscreen\n" +
			"click PauseButton\nclick Back to main menu\nclick Continue\nscreen\n");
		// Splitting on "scene " starts a new piece at each screen dump, so screens[0] holds only
		// what came before the first dump.
		string[] screens = output.Split("scene ");
		// While paused, the player stays at y 2.39 through a 1 s wait. After Resume, the player
		// falls to 0.40.
		Assert.Equal("game\nbutton Resume\nbutton Restart\nbutton Back to main menu\nPlayer_Obj (-4.00, 2.39, 0.00)\nPlayer_Obj (-4.00, 2.39, 0.00)\nPlayer_Obj (-4.00, 0.40, 0.00)\n", screens[1]);
		Assert.Equal("game\nbox You will lose your current progress and coins!\nbutton Continue\nbutton Abort\n", screens[2]);
		// Abort keeps the run with its score and coin. Continue restarts it at zero, so the run's
		// coin is not kept.
		Assert.Contains("box Score: 1\nbox Highscore: 1\nbox Coins: 1", screens[3]);
		Assert.Contains("box Score: 0\nbox Highscore: 0\nbox Coins: 0", screens[4]);
		Assert.StartsWith("menu\n", screens[5]);
	}

	[Fact]
	public void CameraAndBackgroundFollowThePlayerAndTheBackgroundCrossFadesByHeight()
	{
		string output = Play(Easy, 1, "key Space 0.3\nwhere Player_Obj\nwhere Main Camera\nwhere Background\n");
		// After the jump, the camera is about one unit above the player, and the background
		// follows in y.
		Assert.Contains("Player_Obj (0.00, 2.55, 0.00)\nMain Camera (0.00, 3.5", output);
		Assert.Contains("Background (0.00, 2.5", output);
		Material sky = Find<SpriteRenderer>("Background").material;
		// At y 2.55 the background blends Sky0 into Sky1 with a blend between 0.5 and 0.7. The
		// higher arcade jump shifts the pair to Sky1 and Sky2.
		Assert.Equal("Sky0 Sky1", sky.GetTexture("_Texture1").name + " " + sky.GetTexture("_Texture2").name);
		Assert.InRange(sky.GetFloat("_Blend"), 0.5f, 0.7f);
		Play(ArcadeEasy, 5, "key A 0.8\nwait 3\nkey Space 0.4\n");
		sky = Find<SpriteRenderer>("Background").material;
		Assert.Equal("Sky1 Sky2", sky.GetTexture("_Texture1").name + " " + sky.GetTexture("_Texture2").name);
	}
}

// Runs the host program on typed commands, as a player would, and returns what it printed.
using System.IO;
using System.Linq;

public static class HostRun
{
	/// <summary>A fresh PlayerPrefs file for a test's runs.</summary>
	public static string NewPrefs() { return Path.GetTempFileName(); }

	/// <summary>The scripts' statics as a new process has them (one test process runs many hosts).</summary>
	public static void Fresh()
	{
		GameManager.Score = GameManager.Highscore = GameManager.CollectedCoins = GameManager.highesty = 0;
		GameManager.LostGame = GameManager.Pause = Settings.ShowFPS = false;
		WallSpawn.returntomenu = false;
		WallSpawn.timeuntilmenu = 10;
		WallSpawn.playerghosts.Clear();
	}

	public static string Run(string commands, params string[] options)
	{
		Fresh();
		var output = new StringWriter();
		Host.Run(options, new StringReader(commands), output);
		return output.ToString();
	}

	/// <summary>The lines of the last "screen" in the output.</summary>
	public static string[] LastScreen(string output)
	{
		string[] lines = output.Replace("\r", "").Split('\n');
		int start = System.Array.FindLastIndex(lines, l => l.StartsWith("scene "));
		return lines.Skip(start).Where(l => l.Length > 0).ToArray();
	}
}

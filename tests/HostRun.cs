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

	/// <summary>The last "screen" in the output, from its scene line.</summary>
	public static string Last(string output)
	{
		string[] lines = output.Replace("\r", "").Split('\n');
		int start = System.Array.FindLastIndex(lines, l => l.StartsWith("scene "));
		return string.Join("\n", lines.Skip(start).Where(l => l.Length > 0));
	}

	/// <summary>A temp file holding these lines, spaces read as tabs (a PlayerPrefs file or the Play services store).</summary>
	public static string Written(string lines)
	{
		string path = NewPrefs();
		File.WriteAllText(path, lines.Replace(' ', '\t'));
		return path;
	}
}

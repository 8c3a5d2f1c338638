/*
 * Plays a multiplayer match across processes and checks it screen by screen. One host runs
 * in-process as Bob, and two more run as dotnet child processes on their own prefs files. All
 * three share one temp hosts file that serves as the server list. The server, Anna, must list
 * Alpha in that file before the clients start. The second test runs a single host against an empty
 * list to check the failure paths.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	/// <summary>
	/// The format argument becomes the multiplayer name; the menu then returns to the main screen
	/// and opens Multiplayer.
	/// </summary>
	const string Menu = "key Space 0.1\nclick SettingsGear\nclick Multiplayer\ntype {0}\nclick Back\nclick Back\nclick Multiplayer\n";
	/// <summary>
	/// Written while Bob's in-process host reads its commands, and compared after the run.
	/// </summary>
	static Vector3 ghost;

	// The client's commands; at "#ghost" the test notes where the server player's ghost is.
	class Commands : StringReader
	{
		public Commands(string s) : base(s) { }
		public override string ReadLine()
		{
			string line = base.ReadLine();
			// This runs when the host reads the marker line, so it finds the one ghost named Anna
			// in the scene as it is at that moment.
			if (line == "#ghost") ghost = Object.FindObjectsOfType<PlayerGhost>().Single(g => g.ghost_name == "Anna").transform.position;
			return line;
		}
	}

	[Fact]
	public void TwoProcessesMeetThroughTheListAndPlayTheServersGameUntilBothLost()
	{
		HostRun.Fresh();
		string hosts = Path.GetTempFileName();
		Process Start(params string[] options)
		{
			var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			foreach (string arg in new[] { Path.Combine(System.AppContext.BaseDirectory, "Example.dll"), "--menu", "MainMenu", "--prefs", HostRun.NewPrefs(), "--hosts", hosts }.Concat(options))
				start.ArgumentList.Add(arg);
			return Process.Start(start);
		}
		Process server = Start("--seed", "1");
		// Aborting the pause menu's confirm screens keeps the match.
		server.StandardInput.Write(string.Format(Menu, "Anna") + "click Create Server\ntype Alpha\nclick <\nclick Create Server\nwait 5\nscreen\n"
			+ "click Start game\nwait 0.5\nkey D 0.2\nwhere Player_Obj\nclick PauseButton\nclick Back to main menu\nclick Abort\nclick PauseButton\nclick Restart\nclick Abort\nwait 7.06\nscreen\nwait 9\nscreen\n");
		server.StandardInput.Close();
		// Polls for up to 30 seconds (300 × 100 ms) until the server has written Alpha to the
		// hosts file.
		for (int i = 0; i < 300 && !File.ReadAllText(hosts).Contains("Alpha"); i++) Thread.Sleep(100);
		// Carl joins and leaves while Bob is in the room.
		Process carl = Start();
		carl.StandardInput.Write(string.Format(Menu, "Carl") + "click No servers\nclick Alpha\nwait 1\nclick Back\n");
		carl.StandardInput.Close();

		var output = new StringWriter();
		Host.Run(new[] { "--menu", "MainMenu", "--prefs", HostRun.NewPrefs(), "--hosts", hosts },
			new Commands(string.Format(Menu, "Bob") + "click No servers\nscreen\nclick Alpha\nwait 4\nscreen\nwait 8\nscreen\n#ghost\nwait 12\nscreen\n"), output);
		// The server's output is read to its end before WaitForExit, so the child never blocks on
		// a full output pipe.
		string[] seen = output.ToString().Split("scene "), served = server.StandardOutput.ReadToEnd().Split("scene ");
		server.WaitForExit();
		carl.WaitForExit();

		// Before Bob joins, the list shows only Anna's player: Carl has already left.
		Assert.Contains("button Alpha ( 1 / 8 )", seen[1]);
		Assert.Contains("box 2 / 8\nbutton Bob\nbutton Anna (Host)\nbutton Back", seen[2]);
		Assert.Contains("box 2 / 8\nbutton Anna (Host)\nbutton Bob\n", served[1]);
		// Each sees the other's ghost with its name; the server's pieces buried both; both count down.
		Assert.Contains("game\nlabel Your Score: 0\\n\\n\\nBob: 0\\nAnna: 0\\n\\nBack to main menu in", seen[3]);
		Assert.Contains("label Anna", seen[3]);
		Assert.Contains("game\nlabel Your Score: 0\\n\\n\\nAnna: 0\\nBob: 0\\n\\nBack to main menu in", served[2]);
		Assert.Contains("label Bob", served[2]);
		Assert.Contains("Player_Obj (1.00, 0.40", served[1]);
		// The printed forms are compared rather than the raw floats. Bob's ghost of Anna stands
		// where the server's D press moved her player.
		Assert.Equal(new Vector3(1, 0.4f, 0).ToString(), ghost.ToString());
		Assert.StartsWith("menu", seen[4]);
		Assert.StartsWith("menu", served[3]);
	}

	[Fact]
	public void EmptyServerNameCreatesNothingClosedServerLeavesListFailedConnectShowsHint()
	{
		// An empty name keeps the create screen. Solo makes a 1 / 8 room, and leaving it empties
		// the list, which the later No servers screen shows.
		string output = HostRun.Run("key Space 0.1\nclick Multiplayer\nclick Create Server\ntype \nclick Create Server\nscreen\n"
			+ "type Solo\nclick Create Server\nscreen\nclick Back\nclick Back\nclick Multiplayer\nclick No servers\nscreen\n"
			+ "click Back\nclick LAN\ntype 127.0.0.1\nclick Connect\nscreen\n",
			"--menu", "MainMenu", "--prefs", HostRun.NewPrefs(), "--hosts", Path.GetTempFileName());
		string[] screens = output.Split("scene ");
		Assert.Contains("box Playeramount: 8", screens[1]);
		Assert.Contains("box 1 / 8", screens[2]);
		Assert.Contains("No servers found", screens[3]);
		// A LAN connect to the local address, with no server there, shows the connect-error label.
		Assert.Contains("label Fehler beim Verbinden zum Server!", screens[4]);
	}
}

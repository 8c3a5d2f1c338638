using System.IO;
using Xunit;

public class NetworkTests
{
	[Fact]
	public void EmptyServerNameCreatesNothingClosedServerLeavesListFailedConnectShowsHint()
	{
		string output = HostRun.Run("key Space 0.1\nclick Multiplayer\nclick Create Server\ntype \nclick Create Server\nscreen\n"
			+ "type Solo\nclick Create Server\nscreen\nclick Back\nclick Back\nclick Multiplayer\nclick No servers\nscreen\n"
			+ "click Back\nclick LAN\ntype 127.0.0.1\nclick Connect\nscreen\n",
			"--menu", "MainMenu", "--prefs", HostRun.NewPrefs(), "--hosts", Path.GetTempFileName());
		string[] screens = output.Split("scene ");
		Assert.Contains("box Playeramount: 8", screens[1]);
		Assert.Contains("box 1 / 8\nbutton Player (Host)", screens[2]);
		Assert.Contains("No servers found", screens[3]);
		Assert.Contains("label Fehler beim Verbinden zum Server!", screens[4]);
	}
}

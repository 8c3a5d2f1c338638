/*
 * Checks that the splash fades in, is still the intro at 5.9 seconds, has become the menu by 6.1
 * seconds, and that a key press skips straight to the menu.
 */
using Xunit;

public class IntroTests
{
	[Fact]
	public void SplashFadesThenMenuLoadsAfterSixSecondsOrAtOnceOnAKey()
	{
		string prefs = HostRun.NewPrefs();
		string output = HostRun.Run("wait 1\nscreen\nwait 4.9\nscreen\nwait 0.2\nscreen\n", "--prefs", prefs);
		string[] screens = output.Split("scene ");
		Assert.Contains("intro\ntexture IntroSplash alpha=0.10", screens[1]);
		Assert.StartsWith("intro", screens[2]);
		Assert.StartsWith("menu", screens[3]);

		Assert.StartsWith("scene menu", HostRun.Run("key Space 0.1\nscreen\n", "--prefs", prefs));
	}
}

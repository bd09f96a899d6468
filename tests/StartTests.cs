/*
 * Checks the startup sequence on fresh prefs: a preloader, the loaded scene, the menu for the
 * default edition, and a camera that keeps moving.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void LevelZeroLoadsTheGameAndTheFlagFadesIntoTheMenu()
	{
		// Screens come at 0.5 s, 1.5 s, on reaching the menu and 1 s later.
		string[] screens = Launch.Screens(Launch.Run(Launch.NewPrefs(), "wait 0.5\nscreen\nwait 1\nscreen\n" + Launch.MENU + "screen\nwait 1\nscreen\n"));
		Assert.Contains("texture preloader", screens[0]);
		Assert.Contains("txtSceneLoaded \"Scene loaded\"", screens[1]);
		foreach (string button in new[] { "NewGame", "KickMode", "HighScores", "Help", "Sound", "MoreGames", "Privato" })
			Assert.Contains("texture BUTTON_" + button, screens[2]);
		Assert.DoesNotContain("BUTTON_Upgrade", screens[2]);
		Assert.DoesNotContain("BUTTON_Quit", screens[2]);
		Assert.Contains("\"Sound: ON\"", screens[2]);
		Assert.DoesNotContain("bgFlagBlack", screens[2]);
		// the camera circles the table
		Assert.NotEqual(Launch.Line(screens[2], "camera"), Launch.Line(screens[3], "camera"));
	}
}

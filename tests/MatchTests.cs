using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Steps = System.Collections.Generic.List<(System.Func<bool>, System.Func<string>)>;

public class MatchTests
{
	static bool Lengths(float quarter, float shot) { Game.QUARTER_LENGTH = quarter; Game.SHOT_LENGTH = shot; return true; }

	const string TOUCHDOWN = "swipe 320 300 320 500 0.5", WIDE_KICK = "swipe 320 300 20 600 0.2";

	static bool KickReady() { return Game.KICKBALL != null && Game.KICKBALL.phase == "READY" && Game.HAND_POKE.phase == "READY"; }

	static bool HighScores() { return Game.GUI.phase == "HIGH SCORES"; }

	[Fact]
	public void OnePlayerMatchRunsFourQuartersAgainstTheComputerAndRecordsTheScore()
	{
		List<string> seen = new List<string>();
		string prefs = Launch.NewPrefs();
		float clicked = 0, begun = 0;
		string output = Launch.Run(prefs, Launch.Play(seen, "",
			Launch.Step(() => Lengths(12, 10), Launch.ONE),
			Launch.Step(() => true, () => { clicked = Time.time; return "wait 0.05"; }),
			Launch.Step(() => Launch.Turn(1), () => { begun = Time.time; return "wait 0.1\nscreen"; }),
			Launch.Step(() => Launch.Turn(1), TOUCHDOWN),
			Launch.Step(() => Game.MATCH.phase == "AWAIT KICK" && KickReady(), WIDE_KICK),
			Launch.Step(() => Game.HAND_POKE_AI.phase == "MOVE IN PUSH", "screen"),
			Launch.Step(HighScores, "screen")));
		string[] screens = Launch.Screens(output);
		// the camera intro, then quarter 1 with both clocks and the mini ball at player 1's corner
		Assert.InRange(begun - clicked, 2.05f, 2.3f);
		Assert.Contains("txtClockQuarter \"Q1 ", screens[0]);
		Assert.Contains("txtClockShot \"SHOT ", screens[0]);
		Assert.Contains("texture miniBall [10 160 ", screens[0]);
		Assert.Contains("camera  flyCam at (0.0, 26.7, 0.0)", screens[0]);
		// the computer's hand moves in and pushes; the mini ball is at its corner and the score
		// box moved to the bottom right, away from the ball that stopped at x > 0
		Assert.Contains("object  handPokeAI at", screens[1]);
		Assert.Contains("texture miniBall [614 784 ", screens[1]);
		Assert.Contains("texture bgScorePaperMatch [424 136 ", screens[1]);
		Assert.Contains("Computer shoots!", output);
		Assert.Equal(new[] { "touchDown", "noGood" }, seen.Take(2));
		Assert.Equal(new[] { "gameOver", "playerTwoWins" }, seen.TakeLast(2));
		int computer = Game.MATCH.GetPlayer(2).currentScore;
		Assert.True(computer > 6);
		Assert.Contains("\"points1\":6", File.ReadAllText(prefs));
		Assert.Contains("\"margin1\":" + (6 - computer), File.ReadAllText(prefs));
		Assert.Contains("texture bgHighScores", screens[2]);
		Assert.Contains("label   \"6\"", screens[2]);
	}

	[Fact]
	public void TwoPlayerMatchLetsBothHumansShootTowardTheirEnds()
	{
		float afterOne = 0;
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(new List<string>(), Launch.TWO,
			Launch.Step(() => Launch.Turn(1), "swipe 320 300 320 400 0.5"),
			Launch.Step(() => Launch.Turn(2), () => { afterOne = Game.BALL.transform.position.x; return "screen\nswipe 320 500 320 400 0.5"; }),
			Launch.Step(() => Launch.Turn(1), "screen")));
		string[] screens = Launch.Screens(output);
		Assert.InRange(afterOne, 4.5f, 5.5f);
		Assert.Contains("texture miniBall [614 784 ", screens[0]);
		Assert.Contains("texture miniBall [10 160 ", screens[1]);
		// player 2's swipe down the screen, as long as player 1's up, brought the ball back
		Assert.InRange(Game.BALL.transform.position.x, -0.3f, 0.3f);
		Assert.DoesNotContain("AIMatchPushAfterSeconds", output);
	}

	/// <summary>Outcomes that pass the turn: the pop-up, the ball when the next turn starts, and the score box and menu button away from where it stopped.</summary>
	[Theory]
	[InlineData("OnePlayer", "swipe 320 500 300 300 0.5", "touchBack", -7.5f, 0f, "[16 744 ", "[462 16 ")]
	[InlineData("TwoPlayers", "swipe 320 480 320 520 0.5|swipe 320 300 340 480 0.5", "touchBack", 7.5f, 0f, "[424 136 ", "[-78 16 ")]
	[InlineData("OnePlayer", "swipe 320 480 120 480 0.5", "outOfBounds", 0f, 0f, "[", "[462 16 ")]
	[InlineData("OnePlayer", "swipe 320 300 340 400 0.5", "", 5.1f, -1.0f, "[424 136 ", "[-78 16 ")]
	public void EachShotOutcomePassesTheTurnWithItsPopUpAndBall(string players, string swipes, string popUp, float x, float z, string box, string menu)
	{
		List<string> seen = new List<string>();
		Steps steps = new Steps();
		int shooter = 0;
		foreach (string swipe in swipes.Split('|'))
		{
			int player = ++shooter;
			steps.Add(Launch.Step(() => Launch.Turn(player), swipe));
		}
		Vector3 ball = Vector3.zero;
		steps.Add(Launch.Step(() => Game.MATCH.currentPlayer.playerNumber != shooter && Game.MATCH.phase.EndsWith(" SHOT") && Game.MATCH.phase != "END SHOT",
			() => { ball = Game.BALL.transform.position; return "screen"; }));
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(seen, Launch.MENU + "click BUTTON_NewGame\nclick BUTTON_" + players, steps.ToArray()));
		string screen = Launch.Screens(output)[0];
		Assert.Equal(popUp == "" ? new string[0] : new[] { popUp }, seen);
		Assert.InRange(ball.x, x - 0.2f, x + 0.2f);
		Assert.InRange(ball.z, z - 0.2f, z + 0.2f);
		Assert.Equal(0, Game.MATCH.GetPlayer(1).currentScore + Game.MATCH.GetPlayer(2).currentScore);
		Assert.Contains("texture bgScorePaperMatch " + box, screen);
		Assert.Contains("texture BUTTON_Menu " + menu, screen);
	}

	/// <summary>
	/// Two players, 7 s quarters, 2 s shots: the shot clock runs out each turn and starts again, the
	/// quarter clock ends each quarter, the fourth ends the match with the winner; nothing is recorded.
	/// </summary>
	[Theory]
	[InlineData(0, "delayOfGame delayOfGame delayOfGame", "gameTied")]
	[InlineData(1, "touchDown noGood delayOfGame", "playerOneWins")]
	[InlineData(2, "delayOfGame touchDown noGood", "playerTwoWins")]
	public void QuartersEndOnTheClockAndTheFourthEndsTheMatchWithTheWinner(int scorer, string firstQuarter, string winner)
	{
		List<string> seen = new List<string>();
		string prefs = Launch.NewPrefs();
		Steps steps = new Steps { Launch.Step(() => Lengths(7, 2), Launch.TWO) };
		if (scorer > 0)
		{
			steps.Add(Launch.Step(() => Launch.Turn(scorer), scorer == 1 ? TOUCHDOWN : "swipe 320 500 320 300 0.5"));
			steps.Add(Launch.Step(KickReady, WIDE_KICK));
		}
		steps.Add(Launch.Step(HighScores, "screen"));
		string output = Launch.Run(prefs, Launch.Play(seen, "", steps.ToArray()));
		string quarter = " delayOfGame delayOfGame delayOfGame ";
		Assert.Equal(firstQuarter + " endQuarter1" + quarter + "halfTime" + quarter + "endQuarter3" + quarter + "gameOver " + winner, string.Join(" ", seen));
		Assert.Equal(4, Game.MATCH.currentQuarter);
		Assert.Contains("texture bgHighScores", Launch.Screens(output)[0]);
		Assert.Contains("\"points1\":0", File.ReadAllText(prefs));
	}

	/// <summary>
	/// The pause menu of a match, of a match's kick and of kick mode: everything stops, Return
	/// brings back the right menu button, End Game asks first, No goes back, Yes to the main menu.
	/// </summary>
	[Theory]
	[InlineData("OnePlayer", "Menu")]
	[InlineData("OnePlayer", "MenuKickMode")]
	[InlineData("KickMode", "MenuKickMode")]
	public void ThePauseMenuStopsTheGameAndLeavesIt(string start, string menu)
	{
		bool kick = menu == "MenuKickMode";
		Steps steps = new Steps();
		if (start == "OnePlayer" && kick) steps.Add(Launch.Step(() => Launch.Turn(1), TOUCHDOWN));
		steps.Add(Launch.Step(() => kick ? KickReady() : Launch.Turn(1), "wait 0.5\nclick BUTTON_" + menu + "\nscreen\nwait 1\nscreen\n" + TOUCHDOWN + "\nwait 1\nscreen\n"
			+ "click BUTTON_MenuReturnToGame\nwait 0.5\nscreen\nclick BUTTON_" + menu + "\nclick BUTTON_MenuEndGame\nscreen\nclick BUTTON_MenuSureNo\nscreen\n"
			+ "click BUTTON_MenuEndGame\nclick BUTTON_MenuSureYes\nwait 0.5\nscreen"));
		string[] s = Launch.Screens(Launch.Run(Launch.NewPrefs(), Launch.Play(new List<string>(), start == "KickMode" ? Launch.MENU + "click BUTTON_KickMode" : Launch.ONE, steps.ToArray())));
		string ball = kick ? "object  paperFootballKick at" : "object  paperFootball at";
		Assert.Contains("txtMenuGamePaused", s[0]);
		Assert.DoesNotContain("texture BUTTON_" + menu + " [", s[0]);
		// paused: the clocks stand still and a swipe moves nothing
		Assert.Equal(Launch.Line(s[0], "text    txtClockQuarter"), Launch.Line(s[1], "text    txtClockQuarter"));
		Assert.Equal(Launch.Line(s[0], ball), Launch.Line(s[2], ball));
		Assert.DoesNotContain("txtMenuGamePaused", s[3]);
		Assert.Contains("texture BUTTON_" + menu + " [", s[3]);
		Assert.DoesNotContain("texture BUTTON_" + (kick ? "Menu" : "MenuKickMode") + " [", s[3]);
		if (!kick) Assert.NotEqual(Launch.Line(s[1], "text    txtClockQuarter"), Launch.Line(s[3], "text    txtClockQuarter"));
		Assert.Contains("txtMenuSureAreYouSure", s[4]);
		Assert.DoesNotContain("txtMenuGamePaused", s[4]);
		Assert.Contains("txtMenuGamePaused", s[5]);
		Assert.DoesNotContain("txtMenuSureAreYouSure", s[5]);
		Assert.Contains("texture BUTTON_NewGame", s[6]);
		Assert.Equal("MAIN MENU", Game.MODE);
	}
}

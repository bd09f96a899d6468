/*
 * Plays whole matches and kick-mode rounds through Launch.Play. Each Launch.Step pairs a condition
 * on the game's state with the command or gesture sent for it. The tests check the kick camera,
 * the objects in the screen dumps, the pop-ups and the scores. Aim turns a wanted crossing point
 * at the goal into a swipe, and KickReady and Popped are the conditions that come before and after
 * a kick. Launch.Screens returns the dumps of the "screen" commands in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class KickTests
{
	/// <summary>
	/// Game.KICKBALL is checked first, so the &amp;&amp; chain stops before its phase is read while
	/// there is no kick ball. The kick ball, the hand poke and the chosen goal hands must all be
	/// READY.
	/// </summary>
	static bool KickReady(HandsGoal goal) { return Game.KICKBALL != null && Game.KICKBALL.phase == "READY" && Game.HAND_POKE.phase == "READY" && goal.phase == "READY"; }

	static bool Popped() { return Game.GUI.bgPopUpAlertHigh.gameObject.active; }

	static string CameraPhase() { return ((Motion)Game.CAMERAS.flyCam.GetComponent(typeof(Motion))).phase; }

	/// <summary>A kick swipe (dy px up in 0.2 s) passing |x| = 12.5 at z = aim, from blue's spot or (mirrored) red's.</summary>
	static string Aim(float aim, bool blue, float dy = 300)
	{
		// For dy 300: dt = 0.2167, vx = 6 / 0.2167 = 27.7, and t = 21 / 27.7 + 1 / 120 = 0.77 s to
		// cover the 21 from x -8.5 to 12.5. For dy 100, vx is 9.2 and t is about 2.3 s, well past
		// the 0.87 s landing set in Scenes, so that kick falls short.
		float dt = 13 / 60f, vx = 0.02f * dy / dt, t = (21 + vx / 120) / vx;
		float vz = (aim - (blue ? 0.3f : -0.3f)) / t;
		// Blue's kick camera faces +x, so screen right is world -z. Red's faces -x, and its right
		// is +z. That is why vz changes sign for blue.
		float dx = (blue ? -vz : vz) * dt / 0.00857f;
		return FormattableString.Invariant($"swipe 320 300 {320 + dx:F2} {300 + dy} 0.2");
	}

	[Fact]
	public void AfterATouchdownThePlayerKicksAtTheRedHandsAndAGoodKickAddsOne()
	{
		string[] cameras = new string[3];
		float handsLow = 0;
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(null, Launch.ONE,
			Launch.Step(() => Launch.Turn(1), "swipe 320 300 320 500 0.5"),
			Launch.Step(() => Game.MATCH.phase == "END SHOT" && CameraPhase() != "MATCH PLAY", () => { cameras[0] = CameraPhase(); return "wait 0.05"; }),
			Launch.Step(() => Game.MATCH.phase == "AWAIT KICK", () => { cameras[1] = CameraPhase(); handsLow = Game.HANDS_GOAL_RED.transform.position.y; return "screen"; }),
			Launch.Step(() => KickReady(Game.HANDS_GOAL_RED), () => Aim(Game.HANDS_GOAL_RED.transform.position.z, true)),
			Launch.Step(Popped, "screen"),
			Launch.Step(() => Game.MATCH.phase == "AI SHOT", () => { cameras[2] = CameraPhase(); return "screen"; })));
		string[] screens = Launch.Screens(output);
		Assert.Equal(new[] { "TRANSITION TO KICK BLUE", "MATCH PLAY KICK BLUE", "MATCH PLAY" }, cameras);
		// (-18, 4, 0) is fieldGoalBluePosition, the view from behind blue's spot toward the red
		// hands.
		Assert.Contains("camera  flyCam at (-18.0, 4.0, 0.0)", screens[0]);
		Assert.Contains("object  paperFootballKick at (-8.5, 1.1, 0.3)", screens[0]);
		Assert.Contains("object  handPoke at", screens[0]);
		// the red goal hands rise from under the table
		Assert.True(handsLow < 0);
		Assert.Contains("object  handsGoalRed at (13.0, 0.3,", screens[1]);
		Assert.Contains("bgPopUpAlertHigh [120 620 400 200] itsGood", screens[1]);
		// Seven points: the touchdown and the good kick that adds one.
		Assert.Contains("txtPlayerScoreOne \"Player One: 7\"", screens[2]);
		Assert.Contains("camera  flyCam at (0.0, 26.7, 0.0)", screens[2]);
		Assert.DoesNotContain("handsGoalRed", screens[2]);
		Assert.Equal(2, Game.MATCH.currentPlayer.playerNumber);
	}

	[Fact]
	public void TheComputerKicksOnItsOwnAfterItsTouchdown()
	{
		string camera = null;
		List<string> seen = new List<string>();
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(seen, "",
			// the human lets the shot clock run out, so the computer shoots from the centre
			Launch.Step(() => { Game.SHOT_LENGTH = 3; return true; }, Launch.ONE),
			Launch.Step(() => Game.MATCH.phase == "AI KICK", () => { camera = CameraPhase(); return "screen"; }),
			Launch.Step(() => Launch.Turn(1), "screen")));
		string[] screens = Launch.Screens(output);
		Assert.Contains("Computer shoots!", output);
		Assert.Equal("MATCH PLAY KICK RED", camera);
		// The computer kicks from red's spot, mirrored at (8.5, 1.1, -0.3), with the camera at
		// fieldGoalRedPosition.
		Assert.Contains("camera  flyCam at (18.0, 4.0, 0.0)", screens[0]);
		Assert.Contains("object  paperFootballKick at (8.5, 1.1, -0.3)", screens[0]);
		Assert.Contains("object  handsGoalBlue at (-13.0,", screens[0]);
		Assert.Contains("KickMoveInDone", output);
		Player computer = Game.MATCH.GetPlayer(2);
		Assert.Equal(1, computer.touchDownsThisMatch);
		// with the seeded random, the computer's kick at the blue hands is good
		Assert.Equal(1, computer.fieldGoalsThisMatch);
		// The pop-ups in order: the human's shot clock runs out, the computer scores its
		// touchdown, then its kick.
		Assert.Equal(new[] { "delayOfGame", "touchDown", "itsGood" }, seen);
		Assert.Contains("txtPlayerScoreTwo \"Player Two: 7\"", screens[1]);
		Assert.Contains("camera  flyCam at (0.0, 26.7, 0.0)", screens[1]);
	}

	[Fact]
	public void PlayerTwoKicksAtTheBlueHandsWithTheSwipeMirrored()
	{
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(null, Launch.TWO,
			Launch.Step(() => Launch.Turn(1), "swipe 320 480 320 520 0.5"),
			Launch.Step(() => Launch.Turn(2), "swipe 320 500 320 300 0.5"),
			Launch.Step(() => KickReady(Game.HANDS_GOAL_BLUE), () => "screen\n" + Aim(Game.HANDS_GOAL_BLUE.transform.position.z, false)),
			Launch.Step(Popped, "wait 0.05"),
			Launch.Step(() => Launch.Turn(1), "screen")));
		string[] screens = Launch.Screens(output);
		Assert.Contains("camera  flyCam at (18.0, 4.0, 0.0)", screens[0]);
		Assert.Contains("object  handPoke at (8.0, 2.5, -2.5)", screens[0]);
		Assert.Contains("txtPlayerScoreTwo \"Player Two: 7\"", screens[1]);
	}

	[Fact]
	public void KickModeCountsTheStreakKeepsTheBestAndSetsUpTheNextKick()
	{
		string prefs = Launch.NewPrefs();
		float firstZ = 0, goodAt = 0, nextAt = 0;
		string output = Launch.Run(prefs, Launch.Play(null, Launch.MENU + "click BUTTON_KickMode",
			Launch.Step(() => KickReady(Game.HANDS_GOAL_RED), () => { firstZ = Game.HANDS_GOAL_RED.transform.position.z; return "screen\n" + Aim(firstZ, true); }),
			Launch.Step(Popped, () => { goodAt = Time.time; return "screen"; }),
			Launch.Step(() => Game.HANDS_GOAL_RED.phase == "MOVE SIDEWAYS", () => { nextAt = Time.time; return "wait 0.05"; }),
			Launch.Step(() => KickReady(Game.HANDS_GOAL_RED), () => "screen\n" + Aim(Game.HANDS_GOAL_RED.transform.position.z + 4, true)),
			Launch.Step(Popped, "screen")));
		string[] screens = Launch.Screens(output);
		Assert.Contains("camera  flyCam at (-18.0, 4.0, 0.0)", screens[0]);
		Assert.Contains("\"Streak: 0\"", screens[0]);
		Assert.Contains("\"Best: 0\"", screens[0]);
		Assert.Contains("itsGood", screens[1]);
		// the next kick is set up after the pop-up, with the goal hands moved sideways
		Assert.InRange(nextAt - goodAt, 1.4f, 1.6f);
		Assert.Contains("\"Streak: 1\"", screens[2]);
		Assert.Contains("\"Best: 1\"", screens[2]);
		Assert.Contains("object  paperFootballKick at (-8.5, 1.1, 0.3)", screens[2]);
		Assert.NotEqual(firstZ, Game.HANDS_GOAL_RED.transform.position.z);
		Assert.Contains("noGood", screens[3]);
		Assert.Equal("Streak: 0", Game.GUI.txtKickModeStreak.text);
		Assert.Equal("Best: 1", Game.GUI.txtKickModeBest.text);
		Assert.Contains("\"_kickModeBest\":1", File.ReadAllText(prefs));
		// A second run with the same prefs file shows the stored best at once.
		string later = Launch.Run(prefs, Launch.MENU + "click BUTTON_KickMode\nwait 3\nscreen\n");
		Assert.Contains("\"Best: 1\"", Launch.Screens(later)[0]);
	}

	/// <summary>Good only when z at |x| = 12.5 is within goal z ± 1.15; a short kick landing on the table misses.</summary>
	[Theory]
	[InlineData(1.0f, 300f, "itsGood")]
	[InlineData(1.3f, 300f, "noGood")]
	[InlineData(-1.0f, 300f, "itsGood")]
	[InlineData(-1.3f, 300f, "noGood")]
	[InlineData(0f, 100f, "noGood")]
	public void AKickIsGoodOnlyThroughTheGoalWindow(float offset, float dy, string popUp)
	{
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(null, Launch.MENU + "click BUTTON_KickMode",
			Launch.Step(() => KickReady(Game.HANDS_GOAL_RED), () => Aim(Game.HANDS_GOAL_RED.transform.position.z + offset, true, dy)),
			Launch.Step(Popped, "screen")));
		// The alert's [120 620 400 200] is the 400 by 200 inset centred at (0.5, 0.75) on 640 by
		// 960: 320 - 200 and 720 - 100. Offsets of 1.0 fall inside the 1.15 window and 1.3
		// outside; dy 100 lands short.
		Assert.Contains("bgPopUpAlertHigh [120 620 400 200] " + popUp, Launch.Screens(output)[0]);
	}

	[Fact]
	public void TouchesShootAndKickOnAndroid()
	{
		string output = Launch.Run(Launch.NewPrefs(), Launch.Play(null, Launch.ONE,
			Launch.Step(() => Launch.Turn(1), "swipe 320 300 320 500 0.5"),
			Launch.Step(() => KickReady(Game.HANDS_GOAL_RED), () => Aim(Game.HANDS_GOAL_RED.transform.position.z, true)),
			Launch.Step(() => Game.MATCH.phase == "AI SHOT", "screen")), "--platform", "Android");
		Assert.Contains("txtPlayerScoreOne \"Player One: 7\"", Launch.Screens(output)[0]);
	}
}

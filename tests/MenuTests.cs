/*
 * Drives the game through Launch.Run with a prefs file and a script of commands, then checks the
 * logged output, the screen dumps that Launch.Screens splits out of it, the static Game state the
 * run leaves behind and the prefs JSON it writes back. Each test starts from a fresh path from
 * Launch.NewPrefs, used as is for a first launch or filled with SAVED by Saved for a later one.
 * Two tests pass an iterator instead of a text script, so their assertions run between commands
 * while the game is mid-play.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A later launch: sound off, the free edition, a name, a best streak and five scores.
	const string SAVED = "{\"ints\":{\"_firstLaunch\":0,\"_sound\":0,\"_allowSubmitScores\":1,\"_kickModeBest\":7,"
		+ "\"points1\":42,\"points2\":35,\"points3\":28,\"points4\":21,\"points5\":14,\"margin1\":12,\"margin2\":9,\"margin3\":6,\"margin4\":3,\"margin5\":1},"
		+ "\"strings\":{\"_gameVersion\":\"FREE\",\"_ownerName\":\"Zed\",\"date1\":\"a\",\"date2\":\"b\",\"date3\":\"c\",\"date4\":\"d\",\"date5\":\"e\"}}";

	/// <summary>
	/// Returns a fresh prefs path already holding SAVED, so the run takes the later-launch path
	/// instead of writing defaults.
	/// </summary>
	static string Saved()
	{
		string prefs = Launch.NewPrefs();
		File.WriteAllText(prefs, SAVED);
		return prefs;
	}

	/// <summary>
	/// Parses the whole file on every call and returns its "ints" or "strings" object; GetProperty
	/// throws if the kind is missing, which fails the test.
	/// </summary>
	static JsonElement Read(string prefs, string kind) { return JsonDocument.Parse(File.ReadAllText(prefs)).RootElement.GetProperty(kind); }

	[Fact]
	public void FirstLaunchWritesTheDefaultPrefs()
	{
		string prefs = Launch.NewPrefs();
		// With no saved prefs the run logs the first launch and must write every default below,
		// including five zeroed score slots with empty dates.
		Assert.Contains("GAME: first launch", Launch.Run(prefs, Launch.MENU));
		JsonElement ints = Read(prefs, "ints"), strings = Read(prefs, "strings");
		Assert.Equal(0, ints.GetProperty("_firstLaunch").GetInt32());
		Assert.Equal(1, ints.GetProperty("_sound").GetInt32());
		Assert.Equal(1, ints.GetProperty("_allowSubmitScores").GetInt32());
		Assert.Equal(0, ints.GetProperty("_kickModeBest").GetInt32());
		Assert.Equal("Player", strings.GetProperty("_ownerName").GetString());
		Assert.Equal("PAID", strings.GetProperty("_gameVersion").GetString());
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal(0, ints.GetProperty("points" + i).GetInt32());
			Assert.Equal(0, ints.GetProperty("margin" + i).GetInt32());
			Assert.Equal("", strings.GetProperty("date" + i).GetString());
		}
	}

	[Fact]
	public void LaterLaunchReadsTheSavedPrefsBack()
	{
		// The trailing screen command dumps the menu as the first screen; the absent music line
		// shows the saved sound-off setting was applied before anything could play.
		string output = Launch.Run(Saved(), Launch.MENU + "screen\n");
		Assert.DoesNotContain("first launch", output);
		Assert.DoesNotContain("plays music", output);
		// Run leaves Game's static fields set after it returns, so the loaded values can be read
		// directly here.
		Assert.Equal("Zed", Game.OWNER.ownerName);
		Assert.Equal(7, Game.OWNER.kickModeBest);
		// Scores keep slot order, points1 first and points5 last.
		Assert.Equal(new[] { 42, 35, 28, 21, 14 }, System.Array.ConvertAll(Game.OWNER.scores, s => s.points));
		Assert.False(Game.SOUND);
		Assert.Equal("FREE", Game.VERSION);
		string menu = Launch.Screens(output)[0];
		Assert.Contains("\"Sound: OFF\"", menu);
		// The FREE edition shows the Upgrade button and hides Privato, the reverse of the PAID
		// default checked in StartTests.
		Assert.Contains("texture BUTTON_Upgrade", menu);
		Assert.DoesNotContain("BUTTON_Privato", menu);
	}

	[Fact]
	public void SoundButtonFlipsTheMusicAndTheNextLaunchKeepsIt()
	{
		string prefs = Launch.NewPrefs();
		// A first launch starts with sound on, so one click turns it off.
		string first = Launch.Run(prefs, Launch.MENU + "click BUTTON_Sound\nscreen\n");
		Assert.Contains("\"Sound: OFF\"", Launch.Screens(first)[0]);
		// Taking the substring from the flip's log line proves the stop comes after the click; if
		// the line were missing, IndexOf would give -1 and Substring would throw, failing the
		// test.
		Assert.Contains("audio: _GameController stops music", first.Substring(first.IndexOf("Flip Sound")));
		// Same prefs file again: the saved OFF must load before any music plays, and a second
		// click turns sound back on and saves 1.
		string later = Launch.Run(prefs, Launch.MENU + "screen\nclick BUTTON_Sound\nscreen\n");
		string[] screens = Launch.Screens(later);
		Assert.Contains("\"Sound: OFF\"", screens[0]);
		Assert.DoesNotContain("plays music", later.Substring(0, later.IndexOf("Flip Sound")));
		Assert.Contains("\"Sound: ON\"", screens[1]);
		Assert.Contains("audio: _GameController plays music", later.Substring(later.IndexOf("Flip Sound")));
		Assert.Equal(1, Read(prefs, "ints").GetProperty("_sound").GetInt32());
	}

	[Fact]
	public void HelpShowsTheHelpScreenAndBackReturnsToTheMenu()
	{
		// The help screen reuses BUTTON_HighScoresBack as its back button.
		string[] screens = Launch.Screens(Launch.Run(Launch.NewPrefs(), Launch.MENU + "click BUTTON_Help\nscreen\nclick BUTTON_HighScoresBack\nscreen\n"));
		Assert.Contains("texture bgHelp", screens[0]);
		Assert.Contains("texture BUTTON_HighScoresBack", screens[0]);
		Assert.DoesNotContain("BUTTON_NewGame", screens[0]);
		Assert.Contains("texture BUTTON_NewGame", screens[1]);
		Assert.DoesNotContain("bgHelp", screens[1]);
	}

	[Fact]
	public void HighScoresShowTheFiveScoresAndTheBestStreak()
	{
		string[] screens = Launch.Screens(Launch.Run(Saved(), Launch.MENU + "click BUTTON_HighScores\nscreen\nclick BUTTON_HighScoresBack\nscreen\n"));
		int[] points = { 42, 35, 28, 21, 14 }, margins = { 12, 9, 6, 3, 1 };
		for (int i = 0; i < 5; i++)
		{
			// rows from the top, 34 px apart: points on the left, margins on the right
			Assert.Contains("label   \"" + points[i] + "\" [56 " + (328 - 34 * i) + " 240 100]", screens[0]);
			Assert.Contains("label   \"" + margins[i] + "\" [340 " + (328 - 34 * i) + " 240 100]", screens[0]);
		}
		// The streak shows the saved _kickModeBest of 7.
		Assert.Contains("text    txtHighScoresStreak \"7\"", screens[0]);
		Assert.Contains("texture BUTTON_NewGame", screens[1]);
		Assert.DoesNotContain("bgHighScores", screens[1]);
		// Going back removes every score label, not only the background.
		Assert.DoesNotContain("label", screens[1]);
	}

	/// <summary>Elsewhere the name field opens the keyboard; in the editor it is a text field that a click focuses.</summary>
	[Theory]
	[InlineData("WindowsPlayer", "button  \"Christophe\"")]
	[InlineData("OSXEditor", "field   \"Christophe\"")]
	public void NameFieldTakesTheTypedNameAndKeepsTenLetters(string platform, string field)
	{
		string prefs = Launch.NewPrefs();
		// Typing before the field is clicked must be ignored and logged as no keyboard open; the
		// click at 430 758 opens the name field, and the long name is cut to Christophe.
		string output = Launch.Run(prefs, Launch.MENU + "click BUTTON_HighScores\ntype Bob\nclick 430 758\ntype Christopher Robin\nwait 0.1\nscreen\n", "--platform", platform);
		Assert.Contains("no keyboard is open", output);
		// Off the editor the click opens a keyboard seeded with the current name, Player; in
		// OSXEditor no such line appears.
		Assert.Equal(platform != "OSXEditor", output.Contains("keyboard open: \"Player\""));
		Assert.Contains(field, Launch.Screens(output)[0]);
		Assert.Equal("Christophe", Game.OWNER.ownerName);
		// The cut name must be both in Game.OWNER and saved to prefs.
		Assert.Equal("Christophe", Read(prefs, "strings").GetProperty("_ownerName").GetString());
	}

	[Fact]
	public void MoreGamesAndPrivatoOpenTheirPagesExceptOnAndroid()
	{
		string output = Launch.Run(Launch.NewPrefs(), Launch.MENU + "click BUTTON_MoreGames\nclick BUTTON_Privato\n");
		Assert.Contains("AdColony: web view opens " + Game.MORE_GAMES_URL, output);
		Assert.Contains("AdColony: web view opens " + Game.PRIVATO_URL, output);
		// On Android neither button is drawn, so the click reaches nothing and no web view opens.
		string android = Launch.Run(Launch.NewPrefs(), Launch.MENU + "screen\nclick BUTTON_MoreGames\n", "--platform", "Android");
		Assert.DoesNotContain("texture BUTTON_MoreGames", android);
		Assert.DoesNotContain("texture BUTTON_Privato", android);
		Assert.DoesNotContain("web view", android);
	}

	[Fact]
	public void NewGameReplacesTheMenuWithTheChoiceOfPlayers()
	{
		string screen = Launch.Screens(Launch.Run(Launch.NewPrefs(), Launch.MENU + "click BUTTON_NewGame\nscreen\n"))[0];
		Assert.Contains("texture BUTTON_OnePlayer", screen);
		Assert.Contains("texture BUTTON_TwoPlayers", screen);
		Assert.Contains("text    txtPlayers \"Players\"", screen);
		Assert.DoesNotContain("BUTTON_NewGame", screen);
		Assert.DoesNotContain("bgTitle", screen);
	}

	[Fact]
	public void QuitOnAndroidEndsTheProgram()
	{
		string[] screens = Launch.Screens(Launch.Run(Launch.NewPrefs(), Launch.MENU + "screen\nclick BUTTON_Quit\nscreen\n", "--platform", "Android"));
		Assert.Contains("texture BUTTON_Quit", screens[0]);
		// Quit ends the program, so the second screen command never produces a dump.
		Assert.Single(screens);
	}

	[Fact]
	public void ShadowFollowsTheMatchBall()
	{
		List<float> xs = new List<float>();
		// Launch.Run pulls these commands one at a time, so code after the last yield runs
		// mid-play: after starting a one-player game and a swipe, the ball has moved past x 1 and
		// the shadow matches its x and z.
		IEnumerable<string> Play()
		{
			foreach (string c in new[] { "wait 4.2", "click BUTTON_NewGame", "click BUTTON_OnePlayer", "wait 2.5", "swipe 320 300 320 500 0.5", "wait 0.3" }) yield return c;
			Vector3 ball = Game.BALL_OBJ.transform.position, shadow = Game.LIBRARY.ballShadow.transform.position;
			Assert.True(ball.x > 1);
			Assert.Equal(ball.x, shadow.x);
			Assert.Equal(ball.z, shadow.z);
			xs.Add(ball.x);
			yield return "wait 0.3";
			// 0.3 s later the shadow still tracks the ball, and its x must have grown.
			xs.Add(Game.LIBRARY.ballShadow.transform.position.x);
			Assert.Equal(Game.BALL_OBJ.transform.position.x, xs[1]);
		}
		Launch.Run(Launch.NewPrefs(), Play());
		Assert.True(xs[1] > xs[0]);
	}

	[Fact]
	public void FadeEasesTheAlphaAndSwitchesTheObjectOffAfterAFadeOut()
	{
		List<float[]> alphas = new List<float[]>();
		List<bool> active = new List<bool>();
		// Builds two faders once the menu has loaded, one on a GUITexture and one on a Renderer's
		// material, both with a one-second fade, and records both alphas and whether both objects
		// are active after each step.
		IEnumerable<string> Fading()
		{
			yield return "wait 1.5";
			GameObject a = new GameObject("fader"), b = new GameObject("meshFader");
			GUITexture texture = (GUITexture)a.AddComponent(typeof(GUITexture));
			Fade onTexture = (Fade)a.AddComponent(typeof(Fade));
			onTexture.myGuiTexture = texture;
			Renderer renderer = (Renderer)b.AddComponent(typeof(Renderer));
			renderer.sharedMaterial = new Material();
			Fade onRenderer = (Fade)b.AddComponent(typeof(Fade));
			onTexture.timeFade = onRenderer.timeFade = 1;
			onTexture.FadeIn();
			onRenderer.FadeIn();
			// The empty step records right after FadeIn; the waits reach 0.25, 0.5 and 1.1 s, so
			// the fourth sample is held at full; out records at once, then 0.25 s into the
			// fade-out, then 1.1 s, past its end.
			foreach (string step in new[] { "", "wait 0.25", "wait 0.25", "wait 0.6", "out", "wait 0.25", "wait 0.85" })
			{
				if (step == "out") { onTexture.FadeOut(); onRenderer.FadeOut(); }
				else if (step != "") yield return step;
				alphas.Add(new[] { texture.color.a, renderer.material.color.a });
				active.Add(a.active && b.active);
			}
		}
		Launch.Run(Launch.NewPrefs(), Fading());
		// fade in: 0, eased (SmoothStep 0.25 -> 0.156), half, full; fade out: 1, eased (0.844)
		float[] expected = { 0, 0.156f, 0.5f, 1, 1, 0.844f };
		for (int i = 0; i < expected.Length; i++)
			foreach (float alpha in alphas[i]) Assert.InRange(alpha, expected[i] - 0.02f, expected[i] + 0.02f);
		// Only the last sample, taken after the fade-out finished, finds the objects switched off;
		// its alpha is not checked.
		Assert.Equal(new[] { true, true, true, true, true, true, false }, active);
	}
}

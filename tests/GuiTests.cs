/*
 * Starts the game through Launch.Run with a new or prepared prefs file and a script of commands,
 * then reads the GUI, the camera and the owner's scores. The tests cover the scale chosen for each
 * screen size, which gestures count as a button press, and where a new score lands among the
 * stored top five.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class GuiTests
{
	[Theory]
	[InlineData(320, 480, 0.5f, 3)]
	[InlineData(400, 600, 0.75f, 6)]
	[InlineData(480, 720, 0.75f, 6)]
	[InlineData(560, 840, 1f, 7)]
	[InlineData(640, 960, 1f, 7)]
	[InlineData(640, 1136, 1f, 7)]
	public void LateAwakeScalesTheGuiAndFitsTheTableToTheScreen(int width, int height, float scale, int font)
	{
		Launch.Run(Launch.NewPrefs(), "wait 1.5\n", "--width", "" + width, "--height", "" + height);
		GameGUI gui = Game.GUI;
		Assert.Equal(scale, gui.pixelScaleFactor);
		Assert.Equal("myriad" + font, gui.txtPlayers.font.name);
		Assert.Equal("myriadBlack" + font, gui.txtPlayers.material.name);
		Rect inset = gui.buttonNewGame.pixelInset;
		Assert.Equal(new[] { -160 * scale, -32 * scale, 320 * scale, 64 * scale }, new[] { inset.x, inset.y, inset.width, inset.height });
		// a screen taller than 2:3 fits the table to its width and widens the view
		bool tall = width / 2 < height / 3;
		float fieldOfView = tall ? 31.0918f * height / width + 13.3622f : 60;
		Assert.Equal(fieldOfView, Game.CAMERAS.flyCam.camera.fieldOfView, 3);
		Vector2 table = tall ? new Vector2(width, width * 3 / 2) : new Vector2(height * 2 / 3, height);
		Assert.Equal(table.x, gui.tableDimensions.x);
		Assert.Equal(table.y, gui.tableDimensions.y);
	}

	// BUTTON_Help is [160 410 320 64] around (320, 441.6); its hit area is the middle 90%: x 176..464, y 412.8..470.4.
	[Theory]
	[InlineData("click 170 441", false)]
	[InlineData("click 320 411", false)]
	[InlineData("click 180 441", true)]
	[InlineData("swipe 320 441 600 100 0.3", false)]
	[InlineData("swipe 600 100 320 441 0.3", false)]
	[InlineData("swipe 200 441 440 441 0.3", true)]
	public void ButtonSendsPressedOnlyForAPressAndReleaseInsideItsHitArea(string gesture, bool pressed)
	{
		// Launch.MENU comes before the gesture. The rows test the edges of the hit area: x 170 is
		// left of 176, and y 411 is below 412.8. Of the swipes, only the one that starts and ends
		// inside the area counts; a press inside with a release outside does not, and neither does
		// the reverse.
		string output = Launch.Run(Launch.NewPrefs(), Launch.MENU + gesture + "\n");
		Assert.Equal(pressed, output.Contains("Go To Help"));
	}

	// Stored: 50 40 30 20 10 (margins 5..1, dates d1..d5); the new score has margin 9 and date "new".
	[Theory]
	[InlineData(60, 1, "new d1 d2 d3 d4")]
	[InlineData(45, 2, "d1 new d2 d3 d4")]
	[InlineData(35, 3, "d1 d2 new d3 d4")]
	[InlineData(30, 4, "d1 d2 d3 new d4")]
	[InlineData(20, 5, "d1 d2 d3 d4 new")]
	[InlineData(10, 0, "d1 d2 d3 d4 d5")]
	public void OwnerRanksANewScoreBelowEqualOnesAndWritesTheTopFive(int points, int rank, string dates)
	{
		// With the stored points 50 to 10, a 45 ranks 2. A 30 ties the stored 30 and goes below it
		// at rank 4. A 10 ties the lowest score, falls out of the five and gets rank 0.
		string prefs = Launch.NewPrefs();
		string ints = "\"_firstLaunch\":0", strings = "\"_ownerName\":\"Player\"";
		for (int i = 1; i <= 5; i++)
		{
			ints += ",\"points" + i + "\":" + (60 - 10 * i) + ",\"margin" + i + "\":" + (6 - i);
			strings += ",\"date" + i + "\":\"d" + i + "\"";
		}
		File.WriteAllText(prefs, "{\"ints\":{" + ints + "},\"strings\":{" + strings + "}}");
		Score score = Score.CreateInstance(points, 9, "new");
		// Record is an iterator, so RecordScore runs only on the MoveNext after the wait has been
		// yielded. This happens inside Launch.Run, with the game already running, not when
		// Record() is called here.
		IEnumerable<string> Record()
		{
			yield return "wait 1.5";
			Game.OWNER.RecordScore(score);
		}
		Launch.Run(prefs, Record());
		Assert.Equal(rank, score.rank);
		JsonElement root = JsonDocument.Parse(File.ReadAllText(prefs)).RootElement;
		string[] expected = dates.Split(' ');
		for (int i = 0; i < 5; i++)
		{
			string date = expected[i];
			// The digit of a stored date gives its row: "d3" gives k = 3, so the expected points
			// are 60 - 30 = 30 and the margin is 6 - 3 = 3.
			int k = date == "new" ? 0 : date[1] - '0';
			Assert.Equal(date, root.GetProperty("strings").GetProperty("date" + (i + 1)).GetString());
			Assert.Equal(k == 0 ? points : 60 - 10 * k, root.GetProperty("ints").GetProperty("points" + (i + 1)).GetInt32());
			Assert.Equal(k == 0 ? 9 : 6 - k, root.GetProperty("ints").GetProperty("margin" + (i + 1)).GetInt32());
			Assert.Equal(date, Game.OWNER.scores[i].date);
		}
	}
}

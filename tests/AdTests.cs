using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
	const string SHIPPED = "http://www.gamestudio.example/ads/";
	const string LIST = "<ads><rotateInterval>4</rotateInterval><ad><imageURL>http://ads.example/a.png</imageURL><tapURL>http://ads.example/tap/a</tapURL></ad></ads>";

	/// <summary>The server stand-in's shipped ads folder.</summary>
	static string Shipped()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, "stubs", "AdServer", "ads");
	}

	/// <summary>A new ads folder holding the list as both zones' lists (none when null) and the images.</summary>
	static string Folder(string list, params string[] images)
	{
		string dir = Path.Combine(Path.GetTempPath(), "ads-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		if (list != null) foreach (int zone in new[] { 1, 2 }) File.WriteAllText(Path.Combine(dir, "zone" + zone + ".xml"), list);
		foreach (string image in images) File.WriteAllBytes(Path.Combine(dir, image), new byte[] { 1, 2, 3 });
		return dir;
	}

	static string Prefs(string json)
	{
		string prefs = Launch.NewPrefs();
		File.WriteAllText(prefs, json);
		return prefs;
	}

	/// <summary>A launch whose network goes through the server on that ads folder; with no folder, through a closed port.</summary>
	static string Run(string ads, string prefs, IEnumerable<string> commands, params string[] options)
	{
		AdServer.Server server = new AdServer.Server(ads ?? Path.GetTempPath());
		int port = server.Start(0);
		if (ads == null) server.Stop();
		string previous = Environment.GetEnvironmentVariable("http_proxy");
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		try { return Launch.Run(prefs, commands, options); }
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", previous);
			server.Stop();
		}
	}

	static string Run(string ads, string prefs, string commands, params string[] options) { return Run(ads, prefs, commands.Split('\n'), options); }

	/// <summary>The Global button of the high scores, after the game's upload string for the best score is taken.</summary>
	static IEnumerable<string> Globals(Action<string> upload)
	{
		yield return Launch.MENU;
		upload(Game.OWNER.scores[0].GetUploadString());
		yield return "click BUTTON_HighScores";
		yield return "click BUTTON_HighScoresGlobals";
		yield return "wait 0.1";
	}

	static int Count(string text, string what) { return text.Split(what).Length - 1; }

	/// <summary>A list of the ads a.png, b.png, c.png, each shown for that many seconds.</summary>
	static string Abc(string interval) { return "<ads><rotateInterval>" + interval + "</rotateInterval>" + string.Concat("abc".Select(c => "<ad><imageURL>http://ads.example/" + c + ".png</imageURL><tapURL>http://ads.example/tap/" + c + "</tapURL></ad>")) + "</ads>"; }

	static void Shows(string screen, string screenAd, string tableAd)
	{
		foreach (string ad in new[] { "texture topScreenAd", "texture bottomScreenAd" }) Assert.Contains("] " + screenAd + " alpha", Launch.Line(screen, ad));
		foreach (string ad in new[] { "object  blueEndZoneAd", "object  redEndZoneAd" }) Assert.EndsWith(" showing " + tableAd, Launch.Line(screen, ad));
	}

	[Fact]
	public void FreeEditionFetchesShowsRotatesAndRefetchesItsAds()
	{
		string output = Run(Shipped(), Launch.NewPrefs(), Launch.MENU + "screen\nwait 4\nscreen\nwait 4\nscreen\n", "--free");
		string[] parts = output.Split("-- screen");
		// two ads at 4 s each, the zones started at about 1 s
		Shows(parts[1], SHIPPED + "screen1.png", SHIPPED + "table1.png");
		Shows(parts[2], SHIPPED + "screen2.png", SHIPPED + "table2.png");
		Shows(parts[3], SHIPPED + "screen1.png", SHIPPED + "table1.png");
		// each zone fetches its list at the start, and again after each cycle (at about 9 s)
		Assert.Equal(new[] { 2, 0, 2 }, parts.Take(3).Select(p => Count(p, "Get XML file from server")));
	}

	[Fact]
	public void RotationWrapsToTheFirstAdAfterTheLast()
	{
		string ads = Folder(Abc("1"), "a.png", "b.png", "c.png");
		IEnumerable<string> Commands()
		{
			foreach (string line in "wait 1.5\nscreen\nwait 1\nscreen\nwait 1\nscreen\nwait 1\nscreen\nwait 1\nscreen".Split('\n')) yield return line;
			// the next refetch, with the third ad still on screen, fails
			foreach (string list in Directory.GetFiles(ads, "*.xml")) File.Delete(list);
			yield return "wait 2";
			yield return "screen";
		}
		string output = Run(ads, Launch.NewPrefs(), Commands(), "--free");
		string[] screens = Launch.Screens(output);
		for (int i = 0; i < 5; i++) Shows(screens[i], "http://ads.example/" + "abcab"[i] + ".png", "http://ads.example/" + "abcab"[i] + ".png");
		Assert.Equal(2, Count(screens[2], "Restarting rotation cycle... applying adTex: 0"));
		Shows(screens[5], "defaultScreenAd(Clone)", "defaultTableAd(Clone)");
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ARefetchStopsTheImageLoadingOfTheFetchBefore()
	{
		// at 0.01 s an ad, the list is fetched again every two frames, before its three images have loaded
		string output = Run(Folder(Abc("0.01"), "a.png", "b.png", "c.png"), Launch.NewPrefs(), "wait 1.5\nscreen\n", "--free");
		Assert.DoesNotContain("Exception", output);
		Assert.Matches(@"showing http://ads.example/[ab].png", Launch.Line(Launch.Screens(output)[0], "object  blueEndZoneAd"));
	}

	/// <summary>Every way the ads can't be had leaves each zone on its default texture.</summary>
	[Theory]
	[InlineData("no server", null, "AD ZONE ERROR: Grabbing adColony XML file... error: ")]
	[InlineData("HTTP error", null, "AD ZONE ERROR: Grabbing adColony XML file... error: 404")]
	[InlineData("empty body", "", "AD ZONE ERROR:      adColony XML file size = 0")]
	[InlineData("no images", "<ads><ad><tapURL>http://ads.example/tap/a</tapURL></ad></ads>", "contained no imageURLs")]
	[InlineData("no tap URLs", "<ads><ad><imageURL>http://ads.example/a.png</imageURL></ad></ads>", "contained no tapURLs")]
	[InlineData("--offline", LIST, "AD ZONE WARNING: iPhone not reachable. adZone1 not grabbing ads.")]
	[InlineData("paid", LIST, "AD ZONE WARNING: game version not free. adZone1 not grabbing ads.")]
	public void AdZoneFallsBackToItsDefaultTexture(string why, string list, string logged)
	{
		string prefs = why == "paid" ? Prefs("{\"ints\":{\"_firstLaunch\":0},\"strings\":{\"_gameVersion\":\"PAID\"}}") : Launch.NewPrefs();
		string[] options = why == "--offline" ? new[] { "--free", why } : new[] { "--free" };
		string output = Run(why == "no server" ? null : Folder(list, "a.png"), prefs, Launch.MENU + "screen\n", options);
		Assert.Contains(logged, output);
		Shows(Launch.Screens(output)[0], "defaultScreenAd(Clone)", "defaultTableAd(Clone)");
		Assert.Equal(why == "paid" ? "PAID" : "FREE", Game.VERSION);
	}

	[Fact]
	public void AdTapsOpenTheAdsPageAndAreNotTakenAsShots()
	{
		string phase = null;
		bool calling = false, done = true;
		IEnumerable<string> Commands()
		{
			yield return Launch.MENU;
			yield return "click 320 25";
			// a swipe that begins off the ad and ends on it
			yield return "swipe 600 300 320 25 0.2";
			yield return "click BUTTON_NewGame";
			yield return "click BUTTON_OnePlayer";
			yield return "wait 2.5";
			// the blue end zone panel, then a swipe across it
			yield return "click 320 152";
			yield return "wait 0.6";
			yield return "swipe 150 152 490 152 0.3";
			yield return "wait 0.2";
			phase = Game.MATCH.phase;
			calling = Game.INPUT.callingAd;
			yield return "wait 0.4";
			done = Game.INPUT.callingAd;
			yield return "swipe 320 300 320 500 0.5";
			yield return "wait 0.5";
		}
		string output = Run(Shipped(), Launch.NewPrefs(), Commands(), "--free");
		Assert.Equal(1, Count(output, "AdColony: web view opens " + SHIPPED + "tap/screen1"));
		Assert.Equal(2, Count(output, "AdColony: web view opens " + SHIPPED + "tap/table2"));
		Assert.Equal("AWAIT SHOT", phase);
		Assert.True(calling);
		Assert.False(done);
		// only the last swipe, off the ad, shoots
		Assert.Equal(1, Count(output, "plays fwip"));
	}

	[Fact]
	public void FreeMenuPlaysVideoAdsOffersUpgradeAndPlacesTheBanner()
	{
		string output = Run(null, Launch.NewPrefs(), Launch.MENU + "screen\nclick BUTTON_Upgrade\nclick BUTTON_KickMode\nwait 3\nclick BUTTON_MenuKickMode\nclick BUTTON_MenuEndGame\nclick BUTTON_MenuSureYes\nwait 1.5\nclick BUTTON_NewGame\nclick BUTTON_OnePlayer\nwait 2.5\n", "--free");
		string screen = Launch.Screens(output)[0];
		Assert.Contains("texture BUTTON_Upgrade", screen);
		Assert.DoesNotContain("BUTTON_Privato", screen);
		string[] expected = {
			"banner hidden", "banner at the top", "banner shown", // main menu
			"web view opens " + Game.UPGRADE_URL,
			"video ad plays", "banner hidden", "banner at the top", "banner shown", // kick mode
			"banner hidden", "banner at the top", "banner shown", // pause menu, back to the main menu
			"video ad plays", "banner hidden", "banner at the bottom", "banner shown", // new one-player match
		};
		Assert.Equal(expected.Select(e => "AdColony: " + e), output.Split('\n').Where(l => l.StartsWith("AdColony: ")));
	}

	[Fact]
	public void GlobalHighScoresUploadTheBestScoreAndOpenTheBoard()
	{
		string prefs = Prefs("{\"ints\":{\"_firstLaunch\":0,\"_allowSubmitScores\":1,\"_kickModeBest\":3,\"points1\":21,\"margin1\":7},\"strings\":{\"_gameVersion\":\"FREE\",\"_ownerName\":\"A&points=9\",\"date1\":\"5/1/2010 10:00:00 AM\"}}");
		string upload = null;
		string output = Run(Shipped(), prefs, Globals(u => upload = u), "--free");
		string id = iPhoneSettings.uniqueIdentifier;
		Assert.Equal("http://www.scores.example/paperfootball3D/appconfig/uploadscore.php?device_id=" + id + "&displayname=A%26points%3D9&points=21&margin=7&kick=3&date=5/1/2010 10:00:00 AM&version=FREE", upload);
		Assert.Contains("score upload: device_id=" + id + " displayname=A&points=9 points=21 margin=7 kick=3 date=5/1/2010 10:00:00 AM version=FREE\n", output);
		Assert.Contains("Score upload completed successfully.", output);
		Assert.Contains("AdColony: web view opens " + Game.GLOBAL_HIGH_SCORES_URL, output);
	}

	/// <summary>With no network, or with uploads not allowed, there is no upload string and nothing reaches the server.</summary>
	[Theory]
	[InlineData("--offline", 1, "Upload fail: no connection")]
	[InlineData("--free", 0, "Upload fail: player permission denied")]
	public void ScoreUploadIsRefused(string option, int allowed, string logged)
	{
		string prefs = Prefs("{\"ints\":{\"_firstLaunch\":0,\"_allowSubmitScores\":" + allowed + ",\"points1\":21},\"strings\":{\"_ownerName\":\"Ann\"}}");
		string upload = "";
		string output = Run(Shipped(), prefs, Globals(u => upload = u), option);
		Assert.Null(upload);
		Assert.Equal(2, Count(output, logged));
		Assert.DoesNotContain("score upload:", output);
		Assert.Contains("No URL specified", output);
	}
}

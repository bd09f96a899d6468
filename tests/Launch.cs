using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The game's statics live per process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start in this process as a fresh launch: the scripts' statics are first put back to
/// what they held before any launch.
/// </summary>
static class Launch
{
	static readonly Dictionary<FieldInfo, object> initial = Snapshot();

	static Dictionary<FieldInfo, object> Snapshot()
	{
		Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(Game).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) values[f] = f.GetValue(null);
		return values;
	}

	/// <summary>A prefs file of its own for one test.</summary>
	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"); }

	/// <summary>Commands that a test makes one by one, as the game goes, from what it sees.</summary>
	class Lines : TextReader
	{
		public IEnumerator<string> next;
		public override string ReadLine() { return next.MoveNext() ? next.Current : null; }
	}

	/// <summary>Starts the game with the options, runs the commands and returns what it printed.</summary>
	public static string Run(string prefs, string commands, params string[] options)
	{
		return Run(prefs, commands.Split('\n'), options);
	}

	public static string Run(string prefs, IEnumerable<string> commands, params string[] options)
	{
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, f.Value);
		List<string> args = new List<string> { "--prefs", prefs };
		args.AddRange(options);
		StringWriter output = new StringWriter();
		TextWriter previous = Console.Out;
		Console.SetOut(output);
		try { Example.Start.Run(args.ToArray(), new Lines { next = commands.GetEnumerator() }); }
		finally { Console.SetOut(previous); }
		return output.ToString();
	}

	/// <summary>What each `screen` command showed, in order.</summary>
	public static string[] Screens(string output) { return output.Split("-- screen")[1..]; }

	/// <summary>The line of the screen that starts with the start.</summary>
	public static string Line(string screen, string start)
	{
		foreach (string line in screen.Split('\n')) if (line.StartsWith(start)) return line;
		return null;
	}

	/// <summary>The main menu is up after the flag screen.</summary>
	public const string MENU = "wait 4.2\n";

	/// <summary>Runs the start, then each step's command once its condition holds, noting in seen, when given, each pop-up as it appears.</summary>
	public static IEnumerable<string> Play(List<string> seen, string start, params (Func<bool> when, Func<string> command)[] steps)
	{
		foreach (string line in start.Split('\n')) yield return line;
		string last = "";
		for (int next = 0, polls = 0; next < steps.Length && polls < 8000; polls++)
		{
			string now = Game.GUI == null ? "" : Shown(Game.GUI.bgPopUpAlert) + Shown(Game.GUI.bgPopUpAlertHigh);
			if (now != last && now != "" && seen != null) seen.Add(now);
			last = now;
			foreach (string line in (steps[next].when() ? steps[next++].command() : "wait 0.05").Split('\n')) yield return line;
		}
	}

	static string Shown(GUITexture popUp) { return popUp.gameObject.active ? popUp.texture.name : ""; }

	public static (Func<bool>, Func<string>) Step(Func<bool> when, Func<string> command) { return (when, command); }

	public static (Func<bool>, Func<string>) Step(Func<bool> when, string command) { return (when, () => command); }

	public const string ONE = MENU + "click BUTTON_NewGame\nclick BUTTON_OnePlayer", TWO = MENU + "click BUTTON_NewGame\nclick BUTTON_TwoPlayers";

	public static bool Turn(int player) { return Game.MATCH != null && Game.MATCH.phase == "AWAIT SHOT" && Game.MATCH.currentPlayer.playerNumber == player; }
}

// The start: it does Unity's part. It builds the two levels, loads level 0, and runs the game in
// frames of 1/60 s of game time from commands read one a line:
//   wait SECONDS | click X Y | click NAME | swipe X1 Y1 X2 Y2 SECONDS | type TEXT | screen | quit
// Options: --platform NAME (WindowsPlayer, Android, IPhonePlayer, ...), --width N, --height N,
// --prefs FILE, --free (the free build), --offline (no network).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Start
	{
		public static int Main(string[] args) { return Run(args, Console.In); }

		public static int Run(string[] args, TextReader input)
		{
			string prefs = "prefs.json";
			bool free = false;
			Engine.platform = RuntimePlatform.WindowsPlayer;
			Engine.screenWidth = 640;
			Engine.screenHeight = 960;
			Engine.reachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--platform": Engine.platform = Enum.Parse<RuntimePlatform>(args[++i], true); break;
					case "--width": Engine.screenWidth = int.Parse(args[++i]); break;
					case "--height": Engine.screenHeight = int.Parse(args[++i]); break;
					case "--prefs": prefs = args[++i]; break;
					case "--free": free = true; break;
					case "--offline": Engine.reachability = iPhoneNetworkReachability.NotReachable; break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			Engine.Reset(prefs);
			// A free build holds the free edition; the first launch stores it in prefs.
			if (free) Game.VERSION = "FREE";
			Engine.scenes = new List<Action> { Scenes.Preloader, () => Scenes.Main(free) };
			Engine.LoadLevel(0);
			string line;
			while (!Engine.quitRequested && (line = input.ReadLine()) != null)
			{
				if (!Do(line.Trim())) break;
			}
			return 0;
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Frames(float seconds)
		{
			int n = (int)Math.Round(seconds / Engine.FRAME);
			for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
		}

		/// <summary>Runs one command; false on quit.</summary>
		static bool Do(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			switch (w[0])
			{
				case "wait":
					Frames(Number(w[1]));
					return true;
				case "click":
					Vector2? at = w.Length == 3 ? new Vector2(Number(w[1]), Number(w[2])) : Engine.Locate(w[1]);
					if (at == null) { Console.WriteLine("no " + w[1] + " on the screen"); return true; }
					Input.Press(at.Value);
					Engine.Frame();
					Input.Release(at.Value);
					Engine.Frame();
					return true;
				case "swipe":
					Vector2 from = new Vector2(Number(w[1]), Number(w[2])), to = new Vector2(Number(w[3]), Number(w[4]));
					int steps = Math.Max(1, (int)Math.Round(Number(w[5]) / Engine.FRAME));
					Input.Press(from);
					Engine.Frame();
					for (int i = 1; i <= steps; i++)
					{
						Input.Move(new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps));
						Engine.Frame();
					}
					Input.Release(to);
					Engine.Frame();
					return true;
				case "type":
					if (!iPhoneKeyboard.Type(line.Substring(4).Trim())) Console.WriteLine("no keyboard is open");
					else Engine.Frame();
					return true;
				case "screen":
					Console.WriteLine("-- screen at {0:F2} s", Time.time);
					Console.Write(Engine.Describe());
					return true;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: wait SECONDS | click X Y | click NAME | swipe X1 Y1 X2 Y2 SECONDS | type TEXT | screen | quit");
					return true;
			}
		}
	}
}

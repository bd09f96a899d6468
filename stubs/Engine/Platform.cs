// Stand-in for Unity's player services: Time, Application, Screen, Input, PlayerPrefs, Debug,
// iPhoneSettings, iPhoneKeyboard, audio (it prints what the speaker would play) and RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsPlayer, IPhonePlayer, Android }

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaWiFiNetwork }

	public enum iPhoneKeyboardType { Default }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.platform; } }

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }

		/// <summary>Ends the program once the frame is over.</summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// One pointer: the start's press, move and release. On the Android and iPhone platforms it
	/// is also a touch, as on a device.
	/// </summary>
	public static class Input
	{
		private static bool down, held, up, moved;
		private static Vector3 point;

		public static Vector3 mousePosition { get { return point; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static Touch[] touches
		{
			get
			{
				if (Engine.platform != RuntimePlatform.Android && Engine.platform != RuntimePlatform.IPhonePlayer || !(down || held || up)) return new Touch[0];
				TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
				return new Touch[] { new Touch { position = point, phase = phase } };
			}
		}

		public static void Press(Vector2 p) { point = p; down = true; held = true; }
		public static void Move(Vector2 p) { moved = (Vector3)p != point; point = p; }
		public static void Release(Vector2 p) { moved = (Vector3)p != point; point = p; up = true; held = false; }

		/// <summary>What lasts one frame ends with it.</summary>
		internal static void Frame() { down = false; up = false; moved = false; }
		internal static void Clear() { Frame(); held = false; point = Vector3.zero; }
	}

	/// <summary>Kept in a file, so that a later start reads what an earlier one wrote.</summary>
	public static class PlayerPrefs
	{
		private class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }

		private static Store store = new Store();
		private static string file;

		internal static void Load(string path)
		{
			file = path;
			store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		private static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store)); }

		public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.strings.ContainsKey(key); }
		public static int GetInt(string key) { int v; return store.ints.TryGetValue(key, out v) ? v : 0; }
		public static string GetString(string key) { string v; return store.strings.TryGetValue(key, out v) ? v : string.Empty; }
		public static void SetInt(string key, int value) { store.strings.Remove(key); store.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { store.ints.Remove(key); store.strings[key] = value; Save(); }
	}

	public static class iPhoneSettings
	{
		/// <summary>An id of this machine, in the form of a device's.</summary>
		public static string uniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}

		public static iPhoneNetworkReachability internetReachability { get { return Engine.reachability; } }
	}

	/// <summary>The open keyboard: the start's `type` command sets its text, or the focused text field's.</summary>
	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard open;
		public string text;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Console.WriteLine("keyboard open: \"" + text + "\"");
			open = new iPhoneKeyboard { text = text };
			return open;
		}

		/// <summary>Types into the open keyboard, else the focused text field; false when there is neither.</summary>
		public static bool Type(string text)
		{
			if (open != null) open.text = text;
			else if (GUI.focus != null) GUI.typed = text;
			else return false;
			return true;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>The speaker's stand-in: it prints which clip starts and stops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() { Console.WriteLine("audio: " + name + " plays " + (clip ? clip.name : "nothing")); }
		public void Stop() { Console.WriteLine("audio: " + name + " stops " + (clip ? clip.name : "nothing")); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

// Stand-in for the Unity player's main loop: it builds a level from the start's scene builders,
// wakes and starts the behaviours, and runs frames (fixed steps and physics, Update, Invoke,
// coroutines, OnGUI, level loads). The start in example/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time; }

		// The start's levels: each builds its objects, as a scene file would hold them.
		public static List<Action> scenes = new List<Action>();
		public const float FRAME = 1f / 60;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<KeyValuePair<Object, float>> laterDestroys = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool building;
		private static int levelToLoad = -1;
		private static float fixedTime;

		// Settings: the platform, the screen, the prefs file, the network.
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int screenWidth = 640;
		public static int screenHeight = 960;
		public static iPhoneNetworkReachability reachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
		public static bool quitRequested;

		/// <summary>Clears the world and sets time, input and the prefs file back to a fresh start.</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			laterDestroys.Clear();
			levelToLoad = -1;
			fixedTime = 0;
			quitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.deltaTime = FRAME;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Physics.ignored.Clear();
			Input.Clear();
			iPhoneKeyboard.open = null;
			GUI.focus = null;
			GUI.typed = null;
			RenderSettings.skybox = null;
			Random.generator = new System.Random(1);
			PlayerPrefs.Load(prefsFile);
		}

		/// <summary>Destroys the current level's objects and builds level n, then wakes it.</summary>
		public static void LoadLevel(int n)
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			building = true;
			try { scenes[n](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) AwakeObject(go);
		}

		internal static void RequestLevel(int n) { levelToLoad = n; }

		/// <summary>One frame of FRAME seconds, times Time.timeScale.</summary>
		public static void Frame()
		{
			Time.deltaTime = FRAME * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in Behaviours()) if (!c.started && c.gameObject.active) { c.started = true; CallNamed(c, "Start"); }
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (Component c in Behaviours()) CallNamed(c, "FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			foreach (Component c in Behaviours()) CallNamed(c, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time) continue;
				invokes.Remove(i);
				if (!i.owner) continue;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, m);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !Step(c)) coroutines.Remove(c);
			GUI.drawn.Clear();
			foreach (Component c in Behaviours()) CallNamed(c, "OnGUI");
			foreach (KeyValuePair<Object, float> d in laterDestroys.ToArray())
				if (d.Value <= Time.time) { laterDestroys.Remove(d); DestroyNow(d.Key); }
			Input.Frame();
			if (levelToLoad >= 0)
			{
				int n = levelToLoad;
				levelToLoad = -1;
				LoadLevel(n);
			}
		}

		/// <summary>Runs a coroutine to its next yield (null waits a frame); false when it has ended.</summary>
		internal static bool Step(Coroutine c)
		{
			// A yielded WWW is waited for here, so the download takes no game time.
			if (c.waitingFor != null) { c.waitingFor.Wait(); c.waitingFor = null; }
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { LogException(e); return false; }
			c.waitingFor = c.routine.Current as WWW;
			return true;
		}

		internal static void AwakeObject(GameObject go)
		{
			if (building || !go.active) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && c is MonoBehaviour) { c.awoken = true; CallNamed(c, "Awake"); }
		}

		internal static void DestroyNow(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				objects.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			}
			else if (obj is Component) ((Component)obj).gameObject.components.Remove((Component)obj);
		}

		internal static void DestroyLater(Object obj, float t) { laterDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		/// <summary>The behaviours of active objects, in the order they were made.</summary>
		private static List<Component> Behaviours()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add(c);
			return list;
		}

		private static void CallNamed(Component c, string name)
		{
			// The object may have been switched off or destroyed earlier in the same pass.
			if (!c || !c.gameObject.active) return;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m != null) Call(c, m);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>An exception in a script's callback is logged and the frame goes on, as in Unity.</summary>
		internal static void Call(object target, MethodInfo m)
		{
			try { m.Invoke(target, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		private static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		/// <summary>What is on the screen: GUI texts and textures, what OnGUI drew, and the objects with a renderer.</summary>
		public static string Describe()
		{
			StringWriter w = new StringWriter();
			foreach (GameObject go in objects)
			{
				if (!go.active) continue;
				GUIText text = go.GetComponent<GUIText>();
				GUITexture texture = go.guiTexture;
				Renderer r = go.renderer;
				if (text != null) w.WriteLine("text    {0} \"{1}\" at {2} alpha {3:F2}", go.name, text.text, (Vector2)text.ScreenPoint(), text.material ? text.material.color.a : 1);
				if (texture != null) w.WriteLine("texture {0} {1} {2} alpha {3:F2}", go.name, texture.GetScreenRect(), texture.texture ? texture.texture.name : "-", texture.color.a);
				if (go.camera != null) w.WriteLine("camera  {0} at {1} facing {2}", go.name, go.transform.position, go.transform.eulerAngles);
				if (r != null) w.WriteLine("object  {0} at {1}{2}", go.name, go.transform.position, r.sharedMaterial && r.sharedMaterial.mainTexture ? " showing " + r.sharedMaterial.mainTexture.name : "");
			}
			foreach (string d in GUI.drawn) w.WriteLine(d);
			return w.ToString();
		}

		/// <summary>The screen point at the centre of the active GUI element of that name.</summary>
		public static Vector2? Locate(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return null;
			if (go.guiTexture != null)
			{
				Rect r = go.guiTexture.GetScreenRect();
				return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
			}
			GUIText t = go.GetComponent<GUIText>();
			return t != null ? (Vector2?)t.ScreenPoint() : null;
		}
	}
}

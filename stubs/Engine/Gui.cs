// Stand-in for Unity's drawing side: GUI textures and texts, OnGUI's GUI class, materials,
// fonts, textures and renderers. There is no art: textures are blank and carry a name.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Trilinear }

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public FilterMode filterMode;
		public int anisoLevel;
		public float mipMapBias;
		internal byte[] data;

		public Texture2D(int width, int height) { }
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUIElement : Behaviour
	{
	}

	/// <summary>Placed at its transform's viewport position times the screen size, plus pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return gameObject.active && GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Font font;
		public Material material;
		public Vector2 pixelOffset;

		internal Vector2 ScreenPoint()
		{
			Vector3 p = transform.position;
			return new Vector2(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y);
		}
	}

	public class Renderer : Component
	{
		private Material shared;
		private bool instanced;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		/// <summary>As in Unity, the first read makes the renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!instanced && shared) { shared = (Material)Instantiate(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	/// <summary>
	/// OnGUI's controls. Rects count y from the top of the screen; a button is true on the frame
	/// that a press is released inside it, and a text field so takes the focus. What is drawn is
	/// kept for the start's screen command, in screen points from the bottom left.
	/// </summary>
	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		// The focused text field's rect, and the text typed into it that its next call returns.
		internal static Rect? focus;
		internal static string typed;

		private static bool Released(Rect r)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && r.Contains(new Vector3(m.x, Screen.height - m.y, 0));
		}

		private static void Draw(string kind, Rect r, string text)
		{
			drawn.Add(string.Format("{0,-7} \"{1}\" {2}", kind, text, new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text);
			return Released(position);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (Released(position)) focus = position;
			if (typed != null && focus.Equals(position)) { text = typed; typed = null; }
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Draw("field", position, text);
			return text;
		}
	}
}

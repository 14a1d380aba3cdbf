// Stand-in for Unity (not Unity itself): immediate-mode GUI, text, textures, camera and renderer. Nothing
// is rendered: what OnGUI draws is recorded in Host.Drawn, and buttons answer the host's mouse.
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>True in the frame of a click inside the rect.</summary>
		public static bool Button(Rect position, Texture2D image, GUIStyle style)
		{
			Draw("Button", position, null, image);
			return Host.Clicked(position);
		}

		/// <summary>True while the mouse is held inside the rect.</summary>
		public static bool RepeatButton(Rect position, Texture2D image, GUIStyle style)
		{
			Draw("RepeatButton", position, null, image);
			return Host.Held(position);
		}

		public static void Label(Rect position, string text)
		{
			Draw("Label", position, text, null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Draw("DrawTexture", position, null, image);
		}

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image);
		}

		static void Draw(string what, Rect where, string text, Texture2D image)
		{
			Host.Drawn.Add((what, where, text ?? (image == null ? "" : image.name), image));
		}
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public enum ScaleMode { StretchToFill }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
		public Color color;
	}

	/// <summary>Its pixels are kept for real; Apply has no graphics card to send them to.</summary>
	public class Texture2D : Object
	{
		readonly Color[] pixels;
		readonly int width;

		public Texture2D(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors)
		{
			colors.CopyTo(pixels, 0);
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}

		public void Apply()
		{
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	/// <summary>Its bounds are set by the host; its material is its own.</summary>
	public class Renderer : Component
	{
		public Bounds bounds;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}
}

// Stand-in for the Unity engine: immediate-mode GUI that records what each frame draws, with clicks and slides set by the host.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }

	public class GUIStyle
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;

		// Twenty pixels a line.
		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0f, text.Split('\n').Length * 20f);
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
	}

	public static class GUI
	{
		public static readonly List<string> lines = new List<string>();
		// The button text the host clicks, and the value it slides a slider to, in this frame.
		public static string click;
		public static float? slide;

		public static void Label(Rect position, string text) { lines.Add("Label: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			lines.Add("Button: " + text);
			return text == click;
		}

		public static void DrawTexture(Rect position, Texture image) { lines.Add("DrawTexture: " + image.name + " " + position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			lines.Add("BeginScrollView");
			return scrollPosition;
		}

		public static void EndScrollView() { lines.Add("EndScrollView"); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (slide.HasValue) value = Mathf.Clamp(slide.Value, leftValue, rightValue);
			lines.Add("HorizontalSlider: " + value.ToString(CultureInfo.InvariantCulture));
			return value;
		}
	}
}

// Stand-in for the Unity engine: input, time, screen and application state, set by the host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Backspace, Return, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// An axis that was never set reads 0 in this stub. Unity throws for an axis missing from
		/// its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quitting;
		internal static int levelToLoad = -1;

		public static void LoadLevel(int index) { levelToLoad = index; }
		public static void Quit() { quitting = true; }
	}
}

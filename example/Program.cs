using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: starts a level, runs frames from input lines and prints the screen.
/// A line is FRAMES [key=K] [button=B] [axis=A:V] [click=TEXT] [slide=V], an underscore standing for a space.
/// </summary>
public static class Host
{
	public const float FRAME = 1f / 60f;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			string screen = Run(line);
			if (Application.quitting)
			{
				break;
			}
			Console.Write(screen);
		}
		Console.WriteLine("quit");
	}

	// Plays a level as the editor's play button does.
	public static void Start(int level)
	{
		Engine.levelBuilder = Levels.Build;
		Time.time = 0f;
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.quitting = false;
		Engine.LoadLevel(level);
	}

	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		int frames = int.Parse(words[0]);
		for (int i = 0; i < frames && !Application.quitting; i++)
		{
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.buttonsDown.Clear();
			Input.buttonsHeld.Clear();
			Input.axes.Clear();
			for (int w = 1; w < words.Length; w++)
			{
				string[] pair = words[w].Split(new char[] {'='}, 2);
				string value = pair[1].Replace('_', ' ');
				switch (pair[0])
				{
				case "key":
					if (i == 0)
					{
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), value);
						Input.keysDown.Add(key);
						Input.keysUp.Add(key);
					}
					break;
				case "button":
					Input.buttonsHeld.Add(value);
					if (i == 0)
					{
						Input.buttonsDown.Add(value);
					}
					break;
				case "axis":
					int colon = value.LastIndexOf(':');
					Input.axes[value.Substring(0, colon)] = float.Parse(value.Substring(colon + 1), CultureInfo.InvariantCulture);
					break;
				case "click":
					if (i == 0)
					{
						GUI.click = value;
					}
					break;
				case "slide":
					if (i == 0)
					{
						GUI.slide = float.Parse(value, CultureInfo.InvariantCulture);
					}
					break;
				default:
					throw new ArgumentException("unknown input " + words[w]);
				}
			}
			Engine.Frame(FRAME);
		}
		return Screen();
	}

	// The level, each line the last OnGUI drew, then each active GUIText's text and GUITexture's colour.
	public static string Screen()
	{
		List<string> shown = new List<string>();
		shown.Add("level " + Application.loadedLevel);
		shown.AddRange(GUI.lines);
		foreach (GameObject g in Engine.Objects())
		{
			GUIText text = g.GetComponent<GUIText>();
			if (text != null && text.enabled)
			{
				shown.Add("GUIText: " + text.text);
			}
			GUITexture texture = g.GetComponent<GUITexture>();
			if (texture != null && texture.enabled)
			{
				shown.Add("GUITexture: " + texture.color);
			}
		}
		return string.Join("\n", shown) + "\n";
	}
}

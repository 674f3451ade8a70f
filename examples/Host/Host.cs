// Host example: does the engine's part for MainMenu and CrosshairAim, one frame for each line of
// standard input: "click X Y", "touch X Y", "type TEXT", "key NAME", "send METHOD ARG" or empty.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static MainMenu Menu;

	public static CrosshairAim Crosshair;

	private static int frame;

	public static void Main()
	{
		Setup();
		Menu.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Frame(line);
		}
	}

	/// <summary>Makes the camera and both scripts, each art field holding a blank placeholder named after it.</summary>
	public static void Setup()
	{
		new GameObject("Main Camera");
		Menu = new MainMenu();
		Crosshair = new CrosshairAim();
		Crosshair.guiTexture = new GUITexture();
		Crosshair.guiTexture.pixelInset = new Rect(0f, 0f, 64f, 64f);
		Crosshair.varrealx = 32f;
		Crosshair.varrealy = 32f;
		foreach (Component script in new Component[2] { Menu, Crosshair })
		{
			foreach (FieldInfo field in script.GetType().GetFields())
			{
				if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(AudioClip))
				{
					UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
					blank.name = field.Name;
					field.SetValue(script, blank);
				}
			}
		}
	}

	public static void Frame(string line)
	{
		Console.WriteLine("--- frame " + ++frame + ": " + line);
		string[] words = line.Split(' ', 3);
		Input.click = null;
		Input.touches = new Touch[0];
		Input.inputString = string.Empty;
		Input.keyDown = KeyCode.None;
		switch (words[0])
		{
			case "click":
				Input.click = Point(words);
				break;
			case "touch":
				Input.touches = new Touch[1] { new Touch { phase = TouchPhase.Began, position = Point(words) } };
				break;
			case "type":
				Input.inputString = line.Substring(5).Replace("\\b", "\b");
				break;
			case "key":
				Enum.TryParse(words[1], out Input.keyDown);
				break;
			case "send":
				Menu.SendMessage(words[1], words.Length > 2 ? words[2] : null);
				break;
		}
		Menu.Update();
		Crosshair.Update();
		Menu.OnGUI();
		Console.WriteLine("GUITexture " + Crosshair.guiTexture.pixelInset + " " + Crosshair.guiTexture.texture?.name);
	}

	/// <summary>The point X Y of "click X Y" or "touch X Y".</summary>
	private static Vector2 Point(string[] words)
	{
		return new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
	}
}

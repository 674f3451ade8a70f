// Stand-in for Unity's engine assembly (namespace UnityEngine): not Unity, only the members that
// src/ calls and what a host sets for one frame. Drawing, sound, the browser and scene loading print
// one line each to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class ExecuteInEditMode : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public override string ToString()
		{
			return FormattableString.Invariant($"({x}, {y}, {z})");
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			// Prints plain numbers such as (0,0,64,64), which the tests match; Unity's Rect prints
			// labelled fields such as x:0.00 instead.
			return FormattableString.Invariant($"({x},{y},{width},{height})");
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color clear => default(Color);
	}

	public class Object
	{
		public string name;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class GUIStyle
	{
	}

	public class GUISkin
	{
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class GameObject : Object
	{
		private static readonly List<GameObject> all = new List<GameObject>();

		public Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
		}

		public static GameObject Find(string name)
		{
			return all.Find(o => o.name == name);
		}
	}

	public class Component : Object
	{
		public GUITexture guiTexture;

		/// <summary>Calls this component's method of that name, with the value where it takes one.</summary>
		public virtual void SendMessage(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// Only this component is searched, and a missing method is silently ignored. Unity
			// instead sends to every script on the GameObject and by default logs an error when
			// none receives.
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new object[1] { value });
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine to its end at once.</summary>
		public virtual void StartCoroutine(IEnumerator routine)
		{
			// Each yield is passed over within this one call and its value ignored, whereas Unity
			// resumes the routine on later frames.
			while (routine.MoveNext())
			{
			}
		}
	}

	public class GUIElement : Component
	{
		public virtual bool HitTest(Vector2 screenPosition)
		{
			return false;
		}
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;

		public Texture texture;

		public override bool HitTest(Vector2 screenPosition)
		{
			// Tests the pixel inset alone as a screen rect; Unity also offsets it by the
			// transform's position scaled to the screen.
			return pixelInset.Contains(screenPosition);
		}
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public Vector2 position;

		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Escape
	}

	/// <summary>What a host sets for one frame: a click in GUI pixels (origin top-left), the touches
	/// in screen pixels (origin bottom-left), the typed text and the key pressed.</summary>
	public static class Input
	{
		public static Vector2? click;

		public static Touch[] touches = new Touch[0];

		public static string inputString = string.Empty;

		public static KeyCode keyDown;

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Screen
	{
		public static int width, height;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Application.LoadLevel " + name);
		}
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("AudioSource.PlayClipAtPoint " + clip?.name + " " + position);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class QualitySettings
	{
		public static string[] names => new string[6] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static void SetQualityLevel(int index)
		{
			Console.WriteLine("QualitySettings.SetQualityLevel " + index);
		}
	}

	/// <summary>Keeps key=value lines in PlayerPrefs.txt in the current folder, read and written on every call.</summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";

		private static Dictionary<string, string> Read()
		{
			return !File.Exists(FileName) ? new Dictionary<string, string>() : File.ReadAllLines(FileName).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Read().GetValueOrDefault(key, defaultValue);
		}

		public static int GetInt(string key)
		{
			return int.TryParse(GetString(key), out int value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	/// <summary>Fetches the url with a new HttpClient, so http_proxy (or HttpClient.DefaultProxy) decides where it goes.</summary>
	public class WWW
	{
		public string text = string.Empty;

		public WWW(string url)
		{
			try
			{
				// Blocks until the reply arrives and leaves text empty on failure. Unity's WWW
				// returns at once, downloads over later frames and reports failure in its error
				// field.
				text = new HttpClient().GetStringAsync(url).Result;
			}
			catch (AggregateException)
			{
			}
		}
	}

	public class GUILayoutOption
	{
		public float height;
	}

	/// <summary>Immediate-mode controls: each prints "Kind (x,y,w,h) text"; a click inside a button, field
	/// or slider is used up there.</summary>
	public static class GUI
	{
		public static Color backgroundColor;

		public static GUISkin skin;

		private static string nextControlName;

		private static string keyboardControl;

		private static void Print(string kind, Rect position, object content)
		{
			Console.WriteLine(kind + " " + position + " " + (content is Object o ? o.name : content));
		}

		/// <summary>True where the click falls in the rect; the click is then used up.</summary>
		private static bool Take(Rect position)
		{
			if (Input.click is Vector2 click && position.Contains(click))
			{
				Input.click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Print("Label", position, text);
		}

		public static void Box(Rect position, Texture image)
		{
			Print("Box", position, image);
		}

		public static bool Button(Rect position, Texture image)
		{
			Print("Button", position, image);
			return Take(position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Print("Button", position, text);
			return Take(position);
		}

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static void FocusControl(string name)
		{
			keyboardControl = name;
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style = null)
		{
			string id = nextControlName ?? position.ToString();
			nextControlName = null;
			if (Take(position))
			{
				keyboardControl = id;
			}
			if (keyboardControl == id)
			{
				foreach (char c in Input.inputString)
				{
					text = c != '\b' ? text + c : text.Substring(0, Math.Max(0, text.Length - 1));
				}
			}
			text = text.Length > maxLength ? text.Substring(0, maxLength) : text;
			Print("TextField", position, text);
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector2? click = Input.click;
			if (Take(position))
			{
				value = leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue);
			}
			Print("HorizontalSlider", position, value.ToString(CultureInfo.InvariantCulture));
			return value;
		}
	}

	public static class GUILayout
	{
		private static Rect next;

		public static void BeginArea(Rect screenRect)
		{
			next = screenRect;
		}

		public static void EndArea()
		{
		}

		public static void BeginVertical()
		{
		}

		public static void EndVertical()
		{
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption { height = height };
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			// Stacks each button under the last at the area's width, taking its height from the
			// first option, so a call with no option throws here, unlike Unity.
			Rect position = new Rect(next.x, next.y, next.width, options[0].height);
			next.y += position.height;
			return GUI.Button(position, text, style);
		}
	}
}

// Stand-in for the Unity engine: time, screen, scenes, saved preferences, logging, the IMGUI calls and device calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
		public static int frameCount;
		internal static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1024 x 728 here, whatever the device.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 728; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log.Add(message.ToString());
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }
		public static void LoadLevel(int index) { Engine.LoadLater(index); }
		public static void LoadLevel(string name) { Engine.LoadLater(name); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// The text is ignored and the button is listed by its style's name; a hit clears the
			// click, so only one button per click returns true.
			Rect r = matrix.Map(position);
			Engine.Buttons.Add(new KeyValuePair<string, Rect>(style.name, r));
			if (Engine.click == null || !r.Contains(Engine.click.Value)) return false;
			Engine.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
		/// <summary>
		/// Draws nothing here.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public enum AndroidActivityIndicatorStyle { Small }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadLater(sceneName); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class InputField : Component
	{
		public string text = "";
	}
}

// Stand-in for the Unity engine: time, input, saved settings, scenes, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		static Dictionary<string, float> held = new Dictionary<string, float>();
		static Dictionary<string, float> now = new Dictionary<string, float>();
		static Dictionary<string, float> before = new Dictionary<string, float>();

		// Host: an axis, button or key name and its value, held from the next frame on (0 lets go).
		public static void Hold(string name, float value) { held[name] = value; }
		public static void ReleaseAll() { held.Clear(); }

		internal static void NextFrame()
		{
			before = now;
			now = new Dictionary<string, float>(held);
		}

		static float Get(Dictionary<string, float> d, string name) { return d.TryGetValue(name, out float v) ? v : 0; }
		/// <summary>
		/// The held value comes back at once, as with GetAxisRaw, while Unity's GetAxis eases
		/// keyboard input toward it over several frames.
		/// </summary>
		public static float GetAxis(string name) { return Get(now, name); }
		public static float GetAxisRaw(string name) { return Get(now, name); }
		public static bool GetButton(string name) { return Get(now, name) != 0; }
		public static bool GetButtonDown(string name) { return Get(now, name) != 0 && Get(before, name) == 0; }
		public static bool GetKey(KeyCode key) { return Get(now, key.ToString()) != 0; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this run only, while Unity keeps them on disk between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Counts scenes in the order this run first loaded them, not by Unity's build index.
		/// </summary>
		public static int loadedLevel { get { return Host.levels.IndexOf(loadedLevelName); } }
		public static void LoadLevel(string name) { Host.loading = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.levels[index]); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.txt beside the running program.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

// Stand-in for Unity: time, key input, screen, application, log and player prefs of the device.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Game time, advanced by the host's frames of a fixed 1/60 s.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>Host call: GetKeyUp(key) is true during the next frame.</summary>
		public static void SendKeyUp(KeyCode key) { pending.Add(key); }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		private static ScreenOrientation mOrientation;

		public static int width { get; private set; }
		public static int height { get; private set; }
		public static float dpi { get; private set; }

		/// <summary>Setting a portrait or landscape orientation turns the screen when its shape doesn't fit.</summary>
		public static ScreenOrientation orientation
		{
			get { return mOrientation; }
			set
			{
				bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if ((portrait && width > height) || (landscape && height > width)) {
					(width, height) = (height, width);
				}
				mOrientation = value;
			}
		}

		internal static void Reset()
		{
			// Fixed values of a 1080x1920 portrait screen at 400 dpi, whereas Unity reports the
			// real device's.
			width = 1080;
			height = 1920;
			dpi = 400;
			mOrientation = ScreenOrientation.Portrait;
		}

		static Screen() { Reset(); }
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent");
		public static bool quitRequested { get; set; }

		public static void Quit() { quitRequested = true; }

		/// <summary>
		/// Only writes the URL to standard output; Unity would open it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("[Application] OpenURL " + url); }

		/// <summary>There is no renderer: writes a blank PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string fileName)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		/// <summary>
		/// Warnings and errors go to standard output with a text prefix and no stack trace, unlike
		/// Unity's console.
		/// </summary>
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}

	/// <summary>Kept as escaped key=value lines in playerprefs.txt in the persistent data path.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> mPrefs;
		private static string mPath;

		private static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		private static Dictionary<string, string> prefs
		{
			get
			{
				if (mPrefs == null || mPath != Application.persistentDataPath) {
					mPath = Application.persistentDataPath;
					mPrefs = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int i = line.IndexOf('=');
							if (i > 0) mPrefs[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
						}
					}
				}
				return mPrefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int v;
			return prefs.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return prefs.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			// Each set rewrites the whole file at once, while Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			prefs[key] = value;
			var lines = new List<string>();
			foreach (var p in mPrefs) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
			Directory.CreateDirectory(mPath);
			File.WriteAllLines(file, lines);
		}

		internal static void Drop() { mPrefs = null; }
	}
}

// Stand-in for the Unity engine (UnityEngine): time, input, prefs, application, debug, screen and web
// requests, written from what the scripts in src/ call. Not Unity; see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer }

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Set at the start of each frame: 0.02 times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input
	{
		static List<string> held = new List<string>(), before = new List<string>();
		static IDictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Stand-in only: the keys and buttons held this frame, and the axis values.</summary>
		public static void SetFrame(IEnumerable<string> keysAndButtons, IDictionary<string, float> axisValues)
		{
			before = held;
			held = keysAndButtons.ToList();
			axes = axisValues;
		}

		static IEnumerable<string> down { get { return held.Where(k => !before.Contains(k)); } }

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetButton(string name) { return GetKey(name); }
		public static bool GetButtonDown(string name) { return GetKeyDown(name); }
		public static float GetAxisRaw(string name) { float value; return axes.TryGetValue(name, out value) ? value : 0; }
		public static float GetAxis(string name) { return GetAxisRaw(name); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Any(); } }

		/// <summary>The characters of the keys newly down: a one-letter key gives its letter, space a " ".</summary>
		public static string inputString
		{
			get { return string.Concat(down.Select(k => k == "space" ? " " : k.Length == 1 ? k : "")); }
		}
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.txt, read back on first use.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		internal static void Forget() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (var line in File.ReadAllLines(file))
					{
						var part = line.Split('\t');
						var inv = CultureInfo.InvariantCulture;
						values[part[1]] = part[0] == "i" ? int.Parse(part[2], inv) : part[0] == "f" ? float.Parse(part[2], inv) : (object)part[2];
					}
				return values;
			}
		}

		static T Get<T>(string key, T missing) { object value; return Values.TryGetValue(key, out value) && value is T ? (T)value : missing; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Application
	{
		/// <summary>Stand-in only: set by Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return SceneManager.loaded; } }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { SceneManager.pending = index; }

		public static void LoadLevel(string name)
		{
			int index = SceneManager.IndexOf(name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}

		public static void Quit() { quitRequested = true; }

		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		/// <summary>Settable by the host.</summary>
		public static int width = 1280, height = 720;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A GET over HttpClient, started at once.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;

		public WWW(string url)
		{
			request = Task.Run(async () =>
			{
				try { return await client.GetStringAsync(url); }
				catch (Exception e) { return e.Message; }
			});
		}

		public bool isDone { get { return request.IsCompleted; } }

		/// <summary>The body, or the error's message when the request failed.</summary>
		public string text
		{
			get { return request.IsCompleted ? request.Result : ""; }
		}
	}
}

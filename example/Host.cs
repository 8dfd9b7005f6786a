using System.Collections.Generic;
using System.Globalization;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds the scenes in code (Scenes) and runs one frame per line of
/// standard input; README.md lists the lines it takes.
/// </summary>
public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while (!Application.quitRequested && (line = System.Console.ReadLine()) != null && Line(line)) { }
	}

	/// <summary>Starts the game afresh in the current folder: scene 0, prefs read from their file.</summary>
	public static void Start()
	{
		Scenes.Reset();
		SceneManager.Run(Scenes.names, Scenes.Build);
	}

	/// <summary>Runs one line of input; false once it says quit.</summary>
	public static bool Line(string line)
	{
		var words = new List<string>(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
		string first = words.Count > 0 ? words[0] : "";
		try
		{
			if (first == "quit") return false;
			if (first == "wait") for (int i = int.Parse(words[1]); i > 0; i--) Frame(new List<string>(), null);
			else if (first == "screen") { Screen.width = int.Parse(words[1]); Screen.height = int.Parse(words[2]); }
			else if (first == "show") Show(words.Count > 1 ? words[1] : "");
			else if (first == "set") Set(Named(words[1]), words[2], Rest(words, 3) ?? "");
			else
			{
				int click = words.IndexOf("click");
				if (click < 0) Frame(words, null);
				else Frame(words.GetRange(0, click), () => Click(Named(words[click + 1]), words[click + 2], Rest(words, click + 3)));
			}
		}
		catch (System.Exception e) { Engine.Report(e); }
		return true;
	}

	static string Rest(List<string> words, int from) { return from < words.Count ? string.Join(" ", words.GetRange(from, words.Count - from)) : null; }

	/// <summary>A bare token is a key or button held, NAME=VALUE an axis; "_" stands for a space.</summary>
	static void Frame(List<string> tokens, System.Action click)
	{
		var keys = new List<string>();
		var axes = new Dictionary<string, float>();
		foreach (var token in tokens)
		{
			string name = token.Replace('_', ' ');
			int equals = name.IndexOf('=');
			if (equals > 0) axes[name.Substring(0, equals)] = float.Parse(name.Substring(equals + 1), CultureInfo.InvariantCulture);
			else keys.Add(name);
		}
		Input.SetFrame(keys, axes);
		Engine.Frame(click);
	}

	/// <summary>What a UI button does: a message with its argument to the object and its children.</summary>
	static void Click(GameObject target, string method, string argument)
	{
		target.BroadcastMessage(method, argument == "true" || argument == "false" ? (object)(argument == "true") : argument);
	}

	/// <summary>What the inspector does: sets a component's field.</summary>
	static void Set(GameObject target, string componentField, string value)
	{
		int dot = componentField.IndexOf('.');
		RuntimeServices.SetProperty(target.GetComponent(componentField.Substring(0, dot)), componentField.Substring(dot + 1), value);
	}

	/// <summary>The live object of that name, or with NAME#N the N-th of them.</summary>
	static GameObject Named(string name)
	{
		int n = 1, hash = name.LastIndexOf('#');
		if (hash > 0)
		{
			n = int.Parse(name.Substring(hash + 1));
			name = name.Substring(0, hash);
		}
		foreach (var o in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
			if (o.name == name && --n == 0) return o;
		throw new System.ArgumentException("No live object named " + name);
	}

	static void Show(string prefix)
	{
		foreach (var o in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (!o.name.StartsWith(prefix)) continue;
			var p = o.transform.position;
			var text = o.GetComponent<Text>();
			var mesh = o.GetComponent<TextMesh>();
			string shown = text != null ? text.text : mesh != null ? mesh.text : null;
			System.Console.WriteLine(o.name + " [" + o.tag + "] (" + p.x.ToString("0.##") + ", " + p.y.ToString("0.##") + ", "
				+ p.z.ToString("0.##") + ")" + (shown != null ? " \"" + shown + "\"" : ""));
		}
	}
}

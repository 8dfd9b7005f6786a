using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the host in a folder of its own, with copies of the game's data,
/// and plays it with the host's input lines.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected const string P = "PlayerCharacter(Clone)", E = "DumbEnemy(Clone)";
	readonly string home = Directory.GetCurrentDirectory(), folder = Directory.CreateTempSubdirectory("platformer").FullName;
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected HostTest()
	{
		var root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "Campaign"))) root = Path.GetDirectoryName(root);
		foreach (var data in new[] { "Campaign", "CustomContent", "Localization" })
		{
			Directory.CreateDirectory(Path.Combine(folder, data));
			foreach (var file in Directory.GetFiles(Path.Combine(root, data), "*.*").Where(f => !f.EndsWith("Temp.d4h")))
				File.Copy(file, Path.Combine(folder, data, Path.GetFileName(file)));
		}
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(output);
		Screen.width = 1280;
		Screen.height = 720;
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}

	protected static int Scene { get { return Application.loadedLevel; } }
	protected static void Do(params string[] lines) { foreach (var line in lines) Host.Line(line); }
	protected static void Frames(int count, string line = "") { for (int i = 0; i < count; i++) Host.Line(line); }
	protected static GameObject Live(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Live(name).GetComponent<T>(); }
	protected static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }
	protected static Vector3 At(string name) { return Live(name).transform.position; }
	protected static void Load(int scene) { Application.LoadLevel(scene); Do(""); }
	protected static void Menu() { Do("space"); }
	protected static void Editor() { Do("space", "click Menu LevelEditor", ""); }
	protected static void SwitchTo(int count) { for (int i = 0; i < count; i++) Do("Switch_Object", ""); }

	/// <summary>A line of LevelIO's level format.</summary>
	protected static string Line(string tag, float x, float y, string name = null, float rotation = 0)
	{
		return tag + " " + x + " " + y + " 0 0 0 " + rotation + " 1 1 " + (name ?? tag + "(Clone)") + " \n";
	}

	protected static string Floor(int from, int to, float y = 0)
	{
		return string.Concat(Enumerable.Range(from, to - from + 1).Select(x => Line("Block", x, y)));
	}

	/// <summary>An enemy walled in far away, so that a round goes on while the player lives.</summary>
	protected static readonly string Pen = Floor(48, 52) + Line("Block", 48, 1) + Line("Block", 52, 1) + Line("Enemy", 50, 1, E);

	/// <summary>Plays the level (or with edit, opens it in the editor) from its button in the level list.</summary>
	protected static void Level(string lines, bool edit = false)
	{
		File.WriteAllText("CustomContent/T.d4h", lines);
		Do("space", "click Menu CustomContent", "");
		var button = All<ContentButton>().First(b => b.fileName == "T.d4h");
		Input.SetFrame(edit ? new[] { "left alt" } : new string[0], new Dictionary<string, float>());
		Engine.Frame(() => button.BroadcastMessage("Press"));
		Do("");
	}

	/// <summary>Opens the level in the editor and lets time run, with no round to end.</summary>
	protected static void Test(string lines)
	{
		Level(lines, true);
		Do("click LevelIO Test");
	}
}

// Stand-in for the localization manager, outside code the scripts in src/ reach by reflection
// (getText). Not that library: it reads Localization/English.txt; see README.md.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
	Dictionary<string, string> texts;

	/// <summary>The text for the key from Localization/English.txt (one KEY=text a line, read on first
	/// use), or null for a key it lacks.</summary>
	public string getText(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			foreach (var line in File.ReadAllLines(Path.Combine("Localization", "English.txt")))
			{
				int equals = line.IndexOf('=');
				if (equals > 0) texts[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : null;
	}
}

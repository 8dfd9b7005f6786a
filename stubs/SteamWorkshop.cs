// Stand-ins for the Steam workshop components that UploadToWorkshop and DisablePanel reach on the
// SteamManager object. The workshop is a server that can't be had: these keep its items in a local
// Workshop/ folder, one numbered folder an item. See README.md.
using System.IO;
using UnityEngine;

public class SteamWorkshop : MonoBehaviour
{
	/// <summary>Publishes the contents as a new item under a new numeric ID.</summary>
	public void SaveToWorkshop(string path, string contents, string title, string description, string[] tags, string previewPath)
	{
		ulong id = 1;
		while (Directory.Exists(Path.Combine("Workshop", id.ToString()))) id++;
		var item = Directory.CreateDirectory(Path.Combine("Workshop", id.ToString()));
		File.WriteAllText(Path.Combine(item.FullName, title), contents);
		Debug.Log("Published workshop item " + id + ": " + title);
	}
}

public class SteamRemoteStorageTest : MonoBehaviour
{
	/// <summary>Replaces the contents of the item in the myID pref with the file in the myPath pref.</summary>
	public void UploadFileUpdate()
	{
		string id = PlayerPrefs.GetString("myID"), item = Path.Combine("Workshop", id);
		ulong number;
		if (!ulong.TryParse(id, out number) || !Directory.Exists(item))
		{
			Debug.Log("Workshop item " + id + " was never published: update refused");
			return;
		}
		File.WriteAllText(Directory.GetFiles(item)[0], File.ReadAllText(PlayerPrefs.GetString("myPath")));
		Debug.Log("Updated workshop item " + id);
	}
}

using UnityEngine;

[System.Serializable]
public class ContentButton : MonoBehaviour
{
	public string fileName="MyLevel";
	public GameObject tempSpawn;
//Press spawns a helper that keeps the level name across the load, then loads the level.
//Alt button works differently, it loads the level editor and sets it to edit mode.
	public virtual void Press () {
		var myTemp=(GameObject) Instantiate (tempSpawn, transform.position, Quaternion.identity);
			// The last four characters of the file name (the extension) are stripped. A name
			// shorter than four characters throws.
			myTemp.GetComponent ("SpawnTemp").BroadcastMessage ("setLevelName",fileName.Substring(0,fileName.Length - 4));
			// The helper must survive the scene load to pass on the level name.
			Object.DontDestroyOnLoad(myTemp);
		if (!Input.GetKey ("left alt")) {
			// These are build indices, so they break if the scene order in the build changes.
			Application.LoadLevel (7);
		}else {
			PlayerPrefs.SetString("EditedLevel",fileName.Substring(0,fileName.Length - 4));
			PlayerPrefs.Save();
			// The editor starts paused. LevelEditor treats any timeScale other than 1 as edit
			// mode.
			Time.timeScale=0;
			Application.LoadLevel(6);
		}
	}
//set the file
	public virtual void SetFile (string myString) {
		fileName = myString;

	}
//Constantly update the UI element.

	public virtual void Update () {

		// The first child must carry a Text component.
		var myText = (UnityEngine.UI.Text) transform.GetChild(0).GetComponent(typeof(UnityEngine.UI.Text));

		myText.text=fileName;
	}
}

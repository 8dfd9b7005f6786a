/*
 * Sits under a content button and copies that button's fileName at Start, hiding itself when no
 * object is named SteamManager. Pressed reads the file from the CustomContent folder and passes
 * its path, text and name to SaveToWorkshop by name. UpdateItemPressed stores the name in the
 * myFile pref and broadcasts Enable to UpdatePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityScript.Lang;

[System.Serializable]
public class UploadToWorkshop : MonoBehaviour {

	public string myFile;
	public Text myText;
	public string fileID;


	public virtual void Start (){
		myFile = ((ContentButton)transform.parent.GetComponent(typeof(ContentButton))).fileName;

		if (GameObject.Find("SteamManager") == null) {

			gameObject.active = false;		
		}
		if (myText == null) {
			// When no Text is assigned, the one on the first child is used.
			myText = (Text)transform.GetChild(0).GetComponent(typeof(Text));		
		}

	}

	public virtual void Pressed() {

		UnityRuntimeServices.Invoke(GameObject.Find("SteamManager").GetComponent("SteamWorkshop"), "SaveToWorkshop", new object[]{
			"CustomContent" + Path.DirectorySeparatorChar + myFile, File.ReadAllText("CustomContent" + Path.DirectorySeparatorChar + myFile), myFile,"I uploaded this from Death Game+! Try it out!", null, null}, typeof(MonoBehaviour));
		myText.text = "Uploaded";
		// DisablePanel.UploadUpdate sets this same flag.
		PlayerPrefs.SetInt("UploadedToWorkShop", 1);
		PlayerPrefs.Save ();
	}

	public virtual void UpdateItemPressed (){

		// DisablePanel.UploadUpdate reads this pref back to build the CustomContent path.
		PlayerPrefs.SetString("myFile", myFile);
		PlayerPrefs.Save ();

		GameObject.Find("UpdatePanel").BroadcastMessage("Enable");
	}

	public virtual void Update (){
	}
	public virtual void Main (){
	}
}

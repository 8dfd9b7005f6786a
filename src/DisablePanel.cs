/*
 * Shows and hides a panel and, through UploadUpdate, saves the chosen content file's path and the
 * typed ID in PlayerPrefs before calling UploadFileUpdate, by name, on the SteamRemoteStorageTest
 * component of the object named SteamManager. The file name comes from the myFile pref, which
 * UploadToWorkshop.UpdateItemPressed also writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityScript.Lang;

[System.Serializable]
public class DisablePanel : MonoBehaviour {

	public GameObject myPanel;
	public InputField myInput;

	public virtual void Update (){

	}
	public virtual void Cancel (){
		myPanel.active = false;
	}

	public virtual void UploadUpdate (){
		Debug.Log("Uploading?!");
		string foundFileToUpdate = PlayerPrefs.GetString("myFile");
		string newFile = "CustomContent" + Path.DirectorySeparatorChar + foundFileToUpdate;

		PlayerPrefs.SetString("myPath", newFile);
		PlayerPrefs.SetString("myID", myInput.text);
		PlayerPrefs.Save ();

		// ulong.Parse throws on text that is not a whole number within ulong range, so the remote
		// call is then skipped even though myPath and myID are already saved.
		ulong myIDs = ulong.Parse(myInput.text);

		Debug.Log(myIDs);
		UnityRuntimeServices.Invoke(GameObject.Find("SteamManager").GetComponent("SteamRemoteStorageTest"), "UploadFileUpdate", new object[0], typeof(MonoBehaviour));
		PlayerPrefs.SetInt("UploadedToWorkShop", 1);
		PlayerPrefs.Save ();
		
		Debug.Log("CustomContent" + Path.DirectorySeparatorChar + foundFileToUpdate);
	}
	public virtual void Enable (){
		myPanel.active = true;
	}

	public virtual void Main (){
	}
}

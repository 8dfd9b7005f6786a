/*
 * Shows targetCanvas until Close records myKey in PlayerPrefs; openLink opens myURL and then
 * closes the canvas the same way.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class NewbiieEditorDetect : MonoBehaviour {

	public GameObject targetCanvas;
	public string myURL=string.Empty;
	public string myKey="usedEditor";

	public virtual void Start (){
		// Only the key's presence is checked, so any stored value keeps the canvas hidden.
		if (!PlayerPrefs.HasKey(myKey)) {

			targetCanvas.active = true;	
		}
	}
	public virtual void Close (){

		PlayerPrefs.SetInt(myKey,1);
		PlayerPrefs.Save ();
		targetCanvas.active = false;

	}
	public virtual void openLink (){

		Application.OpenURL(myURL);
		Close();
	}

	public virtual void Main (){
	}
}

/*
 * Builds the level menu: it lists CustomContent beside the working directory and, for each .d4h
 * file, adds a button under this object, stacked 20 units apart, and sends it the file name
 * through SetFile.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class LevelList : MonoBehaviour {
//yeah, levels.

public GameObject myButton;
	
	public virtual void Start () {
		DirectoryInfo dir=null;
		if (Application.platform == RuntimePlatform.OSXPlayer) {
		dir = new DirectoryInfo("CustomContent" + Path.DirectorySeparatorChar);
		}else{
		dir = new DirectoryInfo("CustomContent/");
		}
		var info = dir.GetFiles();
		var myVar = 0;
		foreach (var f in info) {
			if (f.Name.EndsWith(".d4h")) {
			myVar++;
			// The counter increments before use, so the first button sits at y -110, the second at
			// -90.
			var myVector = new Vector3 (8,-130+myVar*20,0);
				GameObject temp = (GameObject)Instantiate(myButton,transform.position, Quaternion.identity);
				temp.transform.parent=gameObject.transform;
				temp.transform.localPosition=myVector;
				temp.transform.localScale=new Vector3(3,0.5f,1);
				temp.BroadcastMessage ("SetFile",f.Name);
	
			}
		}
	
	}
}

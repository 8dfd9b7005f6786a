/*
 * Clears the spot where it is placed: once it has no parent, it destroys every active tagged
 * object within one unit of itself, then destroys itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Deletor : MonoBehaviour {


public virtual void Update () {
		if (transform.parent==null){
		var objs = (GameObject[]) GameObject.FindObjectsOfType(typeof(GameObject));
		for (var f=0;f<objs.Length;f++) {
			// Untagged, Editor and Deletor objects are spared.
			if (objs[f].tag!="Untagged" && objs[f].tag!="Editor" && objs[f].tag!="Deletor"&& objs[f].active == true){
					if (Vector3.Distance (this.transform.position , objs[f].transform.position) <=1) {
						Destroy (objs[f]);
					}
				}
			}
		Destroy(this.gameObject);
		}
}
}

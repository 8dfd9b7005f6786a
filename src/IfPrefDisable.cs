/*
 * Mirrors this object's active state in the int pref mypref: disabling writes 0, later enables
 * write 1, and at Start the object switches off when the pref equals expectedValue.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class IfPrefDisable : MonoBehaviour {

	public string mypref;
	public int expectedValue;
	public bool loaded;

	public virtual void Start (){
		 if (PlayerPrefs.GetInt(mypref) == expectedValue) {

			gameObject.active = false;
		 }
	}
	public virtual void OnEnable (){
		 // The first OnEnable runs before Start and only sets loaded, so the initial activation
		 // writes nothing.
		 if (loaded == true) {
			PlayerPrefs.SetInt(mypref,1);
			PlayerPrefs.Save ();

		 }else {
			loaded = true;
		}
	}
	public virtual void OnDisable (){
		Debug.Log("Disabled");
		PlayerPrefs.SetInt(mypref,0);
		PlayerPrefs.Save ();

	}
	public virtual void Main (){
	}
}

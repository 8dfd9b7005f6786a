/*
 * Copies this object's Text into the fileName property of the first MonoBehaviour on myTarget,
 * setting that property by name at run time.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FileNameText : MonoBehaviour {

	public GameObject myTarget;

	public virtual void UpdateText (){
		RuntimeServices.SetProperty(myTarget.GetComponent(typeof(MonoBehaviour)), "fileName", ((Text)GetComponent(typeof(Text))).text);
	}

	public virtual void Main (){
	}
}

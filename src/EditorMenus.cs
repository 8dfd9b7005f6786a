/*
 * Drives the level editor's text and naming menus: entering a menu blocks editor input and sets
 * the EditorInMenu pref to 1, and leaving restores both. Newly placed objects are found by the
 * names NewText or NamedObject, then renamed to the typed text or back to a clone name.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class EditorMenus : MonoBehaviour {

	public GameObject menuObject;
	public GameObject nameMenuObj;
	public LevelEditor levelScript;
	public string setText = "Default Text";

	public virtual void InMenu (){

		levelScript.allowInput = false;
		PlayerPrefs.SetInt("EditorInMenu",1);
	}
	public virtual void EscapedMenu (){

		levelScript.allowInput = true;
		PlayerPrefs.SetInt("EditorInMenu",0);
	}
	public virtual void closeTextMenu (){

		menuObject.active = false;
		EscapedMenu();
	}
	public virtual void closeNameMenu (){

		nameMenuObj.active = false;
		EscapedMenu();
	}
	public virtual void setMyText (string myString){

		setText = myString;
	}
	public virtual void resetMostRecentText (){
		GameObject findObj = GameObject.Find("NewText");
		
		// Renaming drops the NewText name, so later searches for NewText no longer find this
		// object.
		findObj.name = "Text(Clone)";
	}
	public virtual void resetMostRecentObject (){
		GameObject findObj = GameObject.Find("NamedObject");
		
		// The object is a copy of the editor's current preview, so the preview's name plus "(Clone)"
		// gives the name a fresh instance would get, e.g. "DumbEnemy" gives "DumbEnemy(Clone)".
		findObj.name = levelScript.myObjs[levelScript.objIndex].name + "(Clone)";
	}
	public virtual void markMostRecentText (){
		// Spaces become underscores, so "my sign" gives "my_sign", and setText keeps that form for
		// later calls.
		setText = setText.Replace(" ","_");

		GameObject findObj = GameObject.Find("NewText");
		
		findObj.name = setText;
		// Start is run again after the rename, on the object and on each child that has a Start
		// method.
		findObj.BroadcastMessage("Start");
	}

	public virtual void SetRecentObjectName (){
		GameObject findObj = GameObject.Find("NamedObject");
		
		setText = setText.Replace(" ","_");
		findObj.name = setText;

	}

	public virtual void Main (){
	}
}

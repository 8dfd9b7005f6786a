/*
 * Drives an editor that is active only while Time.timeScale is not 1; Start sets it to 0. Each
 * frame it refreshes the info texts, shows the selected template in myObjs, and applies input:
 * rotate or scale that template, or move this object. Jump places a copy of the template at its
 * pose, and Switch Object cycles the template. Because time is paused, every rate uses
 * Time.unscaledDeltaTime. A spawned Text object, or any spawn while nameObjects is set, turns
 * allowInput off and opens a panel, and all editing stops until allowInput is set back to true.
 */
using System;
using UnityEngine;
[System.Serializable]
public class LevelEditor : MonoBehaviour
{
	/// <summary>
	/// Index into myObjs of the template being edited and placed.
	/// </summary>
	public int objIndex = 0;
	public GameObject[] myObjs;
	/// <summary>
	/// Needs at least three entries, each holding a UI Text: position, rotation and scale.
	/// </summary>
	public GameObject[] infoUI;
	/// <summary>
	/// Must expose a public getText method taking the key string; see GetLocalizedText.
	/// </summary>
	public MonoBehaviour localizationManager;
	public bool allowInput = true;
	public GameObject textMenu;
	public UnityEngine.UI.Text nameTest;
	public bool slowMovement = false;
	public GameObject nameTextPanel;
	public float baseMovement=0.05f;
	public float slowSpeed=0.5f;
	public bool nameObjects = false;
	public virtual void Start ()
	{
//Pause the time.
		Time.timeScale=0;
//Determine if I should be editing a level.
		if (nameTest!=null) {
		// Pre-fills the name field with the level name saved under EditedLevel, if any.
		if (PlayerPrefs.HasKey ("EditedLevel")) {
		nameTest.text = PlayerPrefs.GetString ("EditedLevel");
		}
		}
	}
//Update.
	public virtual void Update ()
	{
		// Once time runs again, the else branch hides the current template.
		if (Time.timeScale != 1) {
			UpdateUI ();
			//Show active object, all others are disabled
			myObjs [objIndex].active = true;
			//Rotate, in big steps while sprinting
			if (Input.GetButtonDown ("Rotate Object") && Input.GetButton ("Sprint") && allowInput == true) {
				// With Sprint held, each press turns the template by 30 degrees.
				myObjs [objIndex].transform.Rotate (0, 0, 30);
			} else if (Input.GetButton ("Rotate Object") && !Input.GetButton ("Sprint") && allowInput == true) {
				// Without Sprint, holding the button turns it 1 degree per frame, so the speed
				// depends on frame rate.
				myObjs [objIndex].transform.Rotate (0, 0, 1);
			}
//Scale objects
			if (Input.GetButton ("Scale") && !Input.GetButton ("Sprint") && allowInput == true) {
				//Horizontly
				var myScale = myObjs [objIndex].transform.localScale;
				// Axis input times baseMovement per second: with 0.05 and the stick fully right,
				// width grows by 0.05 each second.
				myScale.x = myObjs [objIndex].transform.localScale.x + Input.GetAxisRaw ("Horizontal") * baseMovement * Time.unscaledDeltaTime;
				myObjs [objIndex].transform.localScale = myScale;
				//Verticly
				myScale = myObjs [objIndex].transform.localScale;
				myScale.y = myObjs [objIndex].transform.localScale.y + Input.GetAxisRaw ("Vertical") * baseMovement * Time.unscaledDeltaTime;
				myObjs [objIndex].transform.localScale = myScale;
			} else if (Input.GetButton ("Scale") && Input.GetButton ("Sprint") && allowInput == true) {
				//Horizontly
				var myScale = myObjs [objIndex].transform.localScale;
				// Holding Sprint multiplies the rate by slowSpeed, so with 0.5 the rate becomes
				// 0.025 per second.
				myScale.x = myObjs [objIndex].transform.localScale.x + Input.GetAxisRaw ("Horizontal") * baseMovement * slowSpeed * Time.unscaledDeltaTime;
				myObjs [objIndex].transform.localScale = myScale;
				//Verticly
				myScale = myObjs [objIndex].transform.localScale;
				myScale.y = myObjs [objIndex].transform.localScale.y + Input.GetAxisRaw ("Vertical") * baseMovement * slowSpeed * Time.unscaledDeltaTime;
				myObjs [objIndex].transform.localScale = myScale;
				//Reset rotation
				if (Input.GetButtonDown ("Rotate Object") && allowInput == true) {
					// Sprint plus Scale plus Rotate sets the z rotation back to zero.
					var myRotation = myObjs [objIndex].transform.localRotation;
					var myEuler = myRotation.eulerAngles;
					myEuler.z = 0;
					myRotation.eulerAngles = myEuler;
					myObjs [objIndex].transform.localRotation = myRotation;
				}
			}
//Move camera in increments
			if (Input.GetButton ("Sprint") && !Input.GetButton ("Scale") && allowInput == true) {
				if (!slowMovement) {
					// The Sprint path multiplies by slowSpeed, so with the defaults it moves at
					// 0.025 units per second instead of 0.05.
					var HorBase = this.transform.position.x + (Input.GetAxisRaw ("Horizontal") * baseMovement * slowSpeed * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(HorBase, this.transform.position.y, this.transform.position.z);
					var verBase = this.transform.position.y + (Input.GetAxisRaw ("Vertical") * baseMovement * slowSpeed * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(this.transform.position.x, verBase, this.transform.position.z);
				} else {
	//slow move
					var HorBase = this.transform.position.x + (Input.GetAxisRaw ("Horizontal") * baseMovement * slowSpeed * 0.5f * Time.unscaledDeltaTime);
					// Slow mode halves it again, to 0.0125 per second with the defaults.
					this.transform.position = new Vector3(HorBase, this.transform.position.y, this.transform.position.z);
					var verBase = this.transform.position.y + (Input.GetAxisRaw ("Vertical") * baseMovement * slowSpeed * 0.5f * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(this.transform.position.x, verBase, this.transform.position.z);
				}
	//Move camera default
			}else if (!Input.GetButton ("Scale") && allowInput == true) {
				if (!slowMovement) {
					// Plain movement, only while Scale is not held: baseMovement units per second.
					var HorBase = this.transform.position.x + (Input.GetAxisRaw ("Horizontal") * baseMovement * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(HorBase, this.transform.position.y, this.transform.position.z);
					var verBase = this.transform.position.y + (Input.GetAxisRaw ("Vertical") * baseMovement * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(this.transform.position.x, verBase, this.transform.position.z);
				} else {
					// Slow mode halves it, to 0.025 per second with the defaults.
					var HorBase = this.transform.position.x + (Input.GetAxisRaw ("Horizontal") * baseMovement * 0.5f * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(HorBase, this.transform.position.y, this.transform.position.z);
					var verBase = this.transform.position.y + (Input.GetAxisRaw ("Vertical") * baseMovement * 0.5f * Time.unscaledDeltaTime);
					this.transform.position = new Vector3(this.transform.position.x, verBase, this.transform.position.z);
				}
			}
//spawn active object
			if (Input.GetButtonDown ("Jump") && allowInput == true) {
				// The copy is made from the template itself, so it keeps the template's current
				// position, rotation and scale.
				var myObj = (GameObject) Instantiate (myObjs [objIndex], myObjs [objIndex].transform.position, myObjs [objIndex].transform.rotation);
				// Text objects are renamed and open the text menu, and input stays blocked until
				// allowInput is restored.
				if (myObj.gameObject.tag == "Text") {
					myObj.gameObject.name = "NewText";
					textMenu.active = true;
					allowInput = false;
				}
				// This check runs after the Text one, so a text spawn with naming on opens both
				// panels.
				if (nameObjects == true) {
					myObj.name = "NamedObject";
					allowInput = false;
					nameTextPanel.active = true;
				}
			}
//Change the object.
			if (Input.GetButtonDown ("Switch Object") && allowInput == true) {
				//next object
				objIndex++;
				//hide previous object
				myObjs [objIndex - 1].active = false;
				//if it exists at all, if not set to first
				if (objIndex <= myObjs.Length - 1) {
					//show active object
					myObjs [objIndex].active = true;
					//loop
				} else if (objIndex > myObjs.Length - 1) {
					//set index to 0
					objIndex = 0;
					//show active object
					myObjs [0].active = true;
				}
			}
		} else
			myObjs [objIndex].active = false;
	}
//Toggle between normal and a very slow input-method.
	public virtual void ToggleSlowMovement () {
		// Halves every movement rate while on.
		slowMovement = !slowMovement;
	}
//Set name.
	public virtual void SetNameObject (bool mySet) {
		// When true, every later spawn is named NamedObject and opens the naming panel.
		nameObjects = mySet;
	}
	//Snaps the position to whole numbers.
	public virtual void CastPosToInt () {
	// Mathf.RoundToInt rounds halves to the even number, so 2.5 becomes 2 and 3.5 becomes 4.
	var temp = Mathf.RoundToInt(transform.position.x);
		transform.position = new Vector3(temp, transform.position.y, transform.position.z);
	temp = Mathf.RoundToInt(transform.position.y);
		transform.position = new Vector3(transform.position.x, temp, transform.position.z);
	temp = Mathf.RoundToInt(transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, temp);
	}
//Update all the UI elements.

	public virtual void UpdateUI ()
	{
		// Shows the template's world position, not the editor object's.
		infoUI[0].GetComponent<UnityEngine.UI.Text>().text="XYZ: "+myObjs [objIndex].transform.position.x+" "
		+myObjs [objIndex].transform.position.y+" " 
		+myObjs [objIndex].transform.position.z;
		// The rotation text comes from the localization key followed by the Euler angles.
		infoUI[1].GetComponent<UnityEngine.UI.Text>().text=GetLocalizedText("LEVELEDITOR_ROTATION")
		+myObjs [objIndex].transform.rotation.eulerAngles.x+" "
		+myObjs [objIndex].transform.rotation.eulerAngles.y+" "
		+myObjs [objIndex].transform.rotation.eulerAngles.z;
		infoUI[2].GetComponent<UnityEngine.UI.Text>().text=GetLocalizedText("LEVELEDITOR_SCALE")
		+myObjs [objIndex].transform.localScale.x+" "
		+myObjs [objIndex].transform.localScale.y;


	}
//Ask the localization manager for a text by its key.
	private string GetLocalizedText (string key)
	{
		// Calls getText by reflection; concatenating with "" turns a null result into an empty
		// string, and a missing method makes GetMethod return null, so the call throws.
		return "" + localizationManager.GetType().GetMethod("getText").Invoke(localizationManager, new object[] { key });
	}
}

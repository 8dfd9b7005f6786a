/*
 * Copies the object's name into any attached TextMesh or UI Text when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class levelText : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start()
	{
		var myTempName = gameObject.name;
		// A leading # makes the rest a key passed to the localization manager's getText; with no
		// manager, the name shows with its #.
		if (myTempName.StartsWith("#"))
		{
			var locManager = GameObject.FindGameObjectWithTag("Localization Manager");
			if (locManager != null)
			{
				myTempName = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(locManager, "getText", new object[] { myTempName.Substring(1) }, typeof(MonoBehaviour)), typeof(string));
			}
		}
		else
		{
			myTempName = myTempName.Replace("_", " ");
		}

		var myTextMesh = (TextMesh)GetComponent(typeof(TextMesh));
		if (myTextMesh != null)
			myTextMesh.text = myTempName;
		var myText = (Text)GetComponent(typeof(Text));
		if (myText != null)
			myText.text = myTempName;
	}
}

using System.Collections;
using UnityEngine;

[System.Serializable]
public class Titlescreen : MonoBehaviour
{
//setup variables
	public string sceneToLoad = "1-1";
	public GameObject fade;
	public GameObject plotTest;
	public int increment;
//setup default (constructor) animation for fade
public virtual IEnumerator startFade ()
	{
		//enable fade object
		fade.active = true;
		yield return new WaitForSeconds (2);
		//enable the dude
		plotTest.active = true;
		}

//Update

public virtual void Update ()
	{
		//if a key is pressed, increase the increment by 1
		if (Input.anyKeyDown) {
		// Each key press advances the title sequence by one stage.
		increment++;
		}
		//if the increment is 1, make the title screen disappear
		if (increment == 1 && !fade.active) {
			// Starts once: the fade is active from the first frame of the sequence on.
			StartCoroutine(startFade());
		}
		//if it is two, load the first level
		if (increment >= 2) {
			// A second key press loads the scene, even if the fade has not finished.
			Application.LoadLevel (sceneToLoad);
		}
	}
	
}

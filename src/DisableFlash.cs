using UnityEngine;

[System.Serializable]
public class DisableFlash : MonoBehaviour {
public string sceneToLoad="main";
public string epilepsyKey="e";
public string continueKey="space";

	void Update () {
		// Once EpilepsySafe exists, this screen loads the next scene at once.
		if(PlayerPrefs.HasKey("EpilepsySafe"))
		{
			Application.LoadLevel(sceneToLoad);
		}
		else{
			string keyDown;
			if(Input.anyKey)
			{
				keyDown = Input.inputString;
				// Compares all text typed this frame with the epilepsy key, so two keys pressed
				// together don't match it. The continue key is a key name, such as "space".
				if(keyDown==epilepsyKey)
				{
				PlayerPrefs.SetInt("EpilepsySafe",1);
				PlayerPrefs.Save();
				}
				else if (Input.GetKeyDown(continueKey))
				{
					Application.LoadLevel(sceneToLoad);
				}
			}
		}
	}
}

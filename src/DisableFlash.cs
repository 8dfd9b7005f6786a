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
				// Compares all text typed this frame, so two keys pressed together match neither
				// setting.
				if(keyDown==epilepsyKey)
				{
				PlayerPrefs.SetInt("EpilepsySafe",1);
				PlayerPrefs.Save();
				}
				else if (keyDown==continueKey)
				{
					Application.LoadLevel(sceneToLoad);
				}
			}
		}
	}
}

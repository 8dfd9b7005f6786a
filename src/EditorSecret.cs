/*
 * Loads sceneName when keyName is pressed, and lets the m key mute or unmute musicSource, saving
 * the choice in the MusicVolume pref.
 */
using UnityEngine;

[System.Serializable]
public class EditorSecret : MonoBehaviour {
	
	public string sceneName=string.Empty;
	public string keyName=string.Empty;
	public AudioSource musicSource;
	public float musicVolume;

	public virtual void Start (){
		if (PlayerPrefs.HasKey("MusicVolume")) {

			musicVolume = PlayerPrefs.GetFloat("MusicVolume");

		} else {

			// With no saved value the pref becomes 1, but musicVolume keeps its Inspector value
			// for this run.
			PlayerPrefs.SetFloat("MusicVolume",1);
		}
	}

	public virtual void Update (){
		if (Input.GetKeyDown(keyName)) {
			Application.LoadLevel(sceneName);
		}

		if (Input.GetKeyDown("m")) {
			ToggleMusic ();
		}
		// Volume is applied every frame, so musicVolume overrides other changes to the source's
		// volume.
		musicSource.volume = musicVolume;
	}
	public virtual void ToggleMusic (){
		// Any volume above 0, such as 0.4, switches to 0.
		if (musicSource.volume == 0) {
			musicVolume = 1;
		} else {
			musicVolume = 0;
		}
		PlayerPrefs.SetFloat("MusicVolume",musicVolume);
		PlayerPrefs.Save ();
	}


	public virtual void Main (){
	}
}

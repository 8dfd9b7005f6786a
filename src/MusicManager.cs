using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour
{
	//default variables
	public float musicVolume;
	public AudioSource mySource;
	
	
	public virtual void Start()
	{
		//have it so this object isn't destroyed on level load
		//neccessary because we don't want music stopping and starting if not neccessary.
		//it something bad happens with the music system, this is the first thing I'm looking at.
		Object.DontDestroyOnLoad(gameObject);
		// Each new copy destroys itself when another already exists, so the first music manager
		// keeps playing across levels.
		if(GameObject.FindGameObjectsWithTag("Music Manager").Length > 1)//if there are multiple Music Managers
			Object.Destroy(gameObject);//destroy the game object
		//destroy object checks to make sure there's only one music manager in the entire game
		//I understand this might be inefficent but it should work, and would be easier to fix than a multiple music manager system
		
		mySource = (AudioSource)GetComponent(typeof(AudioSource));
		// Only a saved value of exactly 1 starts the music; a missing key reads as 0 and starts it
		// muted. Update applies musicVolume to the source.
		if(PlayerPrefs.GetFloat("MusicVolume") == 1)//if musicvolume is set to 1
			musicVolume = 0.5f;//gain max volume
		else//if not
			musicVolume = 0;//set volume to 0
	}
	
	public virtual void Update()
	{
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Between 6 and 8 enemies no branch matches, so the previous pitch stays.
		if(enemies.Length <= 3)//if there are 3 or less enemies in the level
			mySource.pitch = 1.1f;//increase pitch
		else if(enemies.Length > 8)//if there are above 8 lower the pitch
			mySource.pitch = 0.9f;
		else if(enemies.Length < 6)//if there are below 6, return to normal pitch
			mySource.pitch = 1;
		
		// Level index 1 destroys the manager, so the menu never keeps the level music.
		if(Application.loadedLevel == 1)//if we're loading up the main menu
			Object.Destroy(gameObject);//destroy the object
		
		if(Input.GetKeyDown("m"))//checking if we're muting the level
			ToggleMusic();
		
		// Volume is taken from musicVolume every frame: the saved choice, or the last toggle.
		mySource.volume = musicVolume;//set the volume to be the pre-set volume
	}
	//still in it's beginning stages.
	public virtual void  ToggleMusic (){
		// Checks the source's volume, which Update keeps equal to musicVolume, and flips between 0
		// and 1.
		if(mySource.volume == 0)//if the music is off
			musicVolume = 1;//make it be turned on
		else//if the music is on
			musicVolume = 0;//mute it
		
		//save the muted/non-muted state
		PlayerPrefs.SetFloat("MusicVolume", musicVolume);
		// The saved 1 or 0 is what Start reads on the next launch.
		PlayerPrefs.Save();
	}
}

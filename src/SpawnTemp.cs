using UnityEngine;

/// <summary>
/// Carries a level across a scene load and spawns it in the loaded scene through that scene's LevelIO,
/// on the object of that name. ContentButton names the level; LevelIO.Stop sends one without a name to
/// restore the layout from before the test; the level player holds one for the campaign.
/// </summary>
[System.Serializable]
public class SpawnTemp : MonoBehaviour {
	public string levelName = string.Empty;

	public virtual void setLevelName (string myName) {
		levelName = myName;
	}

	LevelIO spawnedInto;

	// The first Update comes after every Start of the scene, so Game has already put the campaign's
	// level into the Level pref. A named level played with time running stays with the player and
	// spawns again in each level player loaded after, so a lost round restarts with it. Any other
	// helper goes at the end of the frame it spawns in, even if the level fails to read, and every
	// helper goes in a scene without a LevelIO.
	public virtual void Update () {
		var levelObject = GameObject.Find("LevelIO");
		if (levelObject == null) {
			Destroy(gameObject);
			return;
		}
		var myLevel = (LevelIO) levelObject.GetComponent(typeof(LevelIO));
		if (myLevel == spawnedInto)
			return;
		spawnedInto = myLevel;
		if (levelName == string.Empty || Time.timeScale != 1)
			Destroy(gameObject);
		if (PlayerPrefs.GetInt("Campaign") == 1) {
			myLevel.ReadTitle();
		} else if (levelName != string.Empty) {
			// The level keeps its name, so the editor saves it back under that name.
			myLevel.fileName = levelName;
			myLevel.ReadLevel();
		} else if (Time.timeScale != 1) {
			myLevel.ReadTemp();
		}
	}
}

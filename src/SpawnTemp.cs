using UnityEngine;

/// <summary>
/// Carries a level across a scene load and spawns it in the loaded scene through that scene's j, on the
/// LevelIO object. ContentButton names the level; j.Stop sends one without a name to restore the layout
/// from before the test; the level player holds one for the campaign.
/// </summary>
[System.Serializable]
public class SpawnTemp : MonoBehaviour {
	public string levelName = string.Empty;

	public virtual void setLevelName (string myName) {
		levelName = myName;
	}

	// The first Update comes after every Start of the scene, so Game has already put the campaign's
	// level into the Level pref. The helper goes at the end of this frame, even if the level fails to
	// read, so it spawns once.
	public virtual void Update () {
		Destroy(gameObject);
		var myLevel = (j) GameObject.Find("LevelIO").GetComponent(typeof(j));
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

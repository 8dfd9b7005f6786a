/*
 * Runs the title screen. Start resets the time scale, the Level pref and campaign mode, and turns
 * off flashScript when EpilepsySafe is 1. The button methods swap which canvases are active or
 * load the editor, game jam or campaign scene, each named in the Inspector.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class NewTitleScreen : MonoBehaviour {

	public GameObject titleCanvas;
	public GameObject contentCanvas;
	public GameObject contentBack;
	public GameObject playCanvas;
	public string editorScene;
	public string campaignScene;
	public string gameJamScene;
	public MonoBehaviour flashScript;

	public virtual void Start (){
		// Time scale is set back to 1 on entry, since LevelEditor sets it to 0 before leaving for
		// the editor.
		Time.timeScale = 1;
		// The text "null" is stored as the value here, which is not the same as a missing pref.
		PlayerPrefs.SetString("Level","null");
		PlayerPrefs.SetInt("Campaign",0);
		PlayerPrefs.Save ();
		if (PlayerPrefs.GetInt("EpilepsySafe") == 1) {
			
			flashScript.enabled = false;			
		}
	}
	public virtual void Play (){
		titleCanvas.active = false;
		playCanvas.active = true;
	}
	public virtual void CustomContent (){
		titleCanvas.active = false;
		contentCanvas.active = true;
		contentBack.active = true;
	}
	public virtual void CustomBack (){
		titleCanvas.active = true;
		contentCanvas.active = false;
		contentBack.active = false;
	}
	public virtual void TitleBack (){
		titleCanvas.active = true;
		playCanvas.active = false;
	}
	public virtual void LevelEditor (){
		// The editor scene opens with time stopped.
		Time.timeScale = 0;
		Application.LoadLevel(editorScene);
	}
	public virtual void LoadGameJam (){
		Application.LoadLevel(gameJamScene);
	}
	public virtual void Campaign (){
		
		// Starts a fresh campaign: the mode is turned on, and the level index, money, money level,
		// timer and death count are zeroed and saved before the scene loads.
		PlayerPrefs.SetInt("Campaign",1);
		PlayerPrefs.SetInt("CLevel",0);
		PlayerPrefs.SetInt("MoneyLevel",0);
		PlayerPrefs.SetInt("Money",0);

		PlayerPrefs.SetFloat("CampaignTime",0);
		PlayerPrefs.SetInt("PlayerDeaths",0);
		PlayerPrefs.Save();

		Application.LoadLevel(campaignScene);
	}
	public virtual void Exit (){
		Application.Quit ();
	}
	public virtual void Main (){
	}
}

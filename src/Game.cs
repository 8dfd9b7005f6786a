/*
 * Ends rounds and tracks campaign progress in PlayerPrefs between scene loads. After a 1.5 second
 * grace period, Update calls timeFreeze with win set when no Player remains but Enemies do, and
 * with win cleared when no Enemy remains. timeFreeze slows time and, on a win, shows the time and
 * money; once gameEnd is set, Update keeps starting endGame, which plays the end sound once, shows
 * the result, waits, then advances the campaign or reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Game : MonoBehaviour {
	public AudioClip winClip;
	public AudioClip winBellClip;
	public AudioClip loseClip;
	public bool gameEnd;
	public bool win;
	public bool audioPlayed;
	public string nextScene="Titlescreen";
	public string [] campaignLevels;
	public GameObject timerObj;
	public GameObject moneyObj;
	public bool timerShown;
	public MonoBehaviour localizationManager;
	public UnityEngine.UI.Text myText;
	public GameObject mySpawnTemp;
	
	void Start () {
		CampaignStart();
	}
	
	/// <summary>
	/// Calls a public getText method on the localization component by reflection and turns the
	/// result into a string.
	/// </summary>
	string getLocalizedText (string key) {
		return System.Convert.ToString(localizationManager.GetType().GetMethod("getText").Invoke(localizationManager, new object[]{key}));
	}
	
	public bool enemyCheck () {
		return GameObject.FindGameObjectsWithTag("Enemy").Length != 0;
	}
	
	public bool playerCheck () {
	    return GameObject.FindGameObjectWithTag("Player") != null;
	}
	
	public void timeFreeze () {
		Time.timeScale = .1f;
		gameEnd = true;
		// timerShown makes the payout below happen once per round; nothing is shown or paid unless
		// win is set.
		if(!timerShown && timerObj != null && moneyObj != null){
			if(win == true){
			// Rounded to two places: 12.3456 s becomes 1234.56, rounds to 1235, then 12.35.
			var myTime = string.Empty+Mathf.Round(Time.timeSinceLevelLoad*100)/100f;
			timerObj.active = true;
			timerObj.GetComponent<UnityEngine.UI.Text>().text = "" + getLocalizedText("GAMEPLAY_UI_TIMER") + myTime + getLocalizedText("GAMEPLAY_UI_TIMEUNIT");
			
				if(PlayerPrefs.GetInt("Campaign") == 1){
					if(!PlayerPrefs.HasKey("MoneyLevel"))
					PlayerPrefs.SetInt("MoneyLevel",0);
					
					if(!PlayerPrefs.HasKey("Money"))
					PlayerPrefs.SetInt("Money",0);
				
					// The level's collected MoneyLevel moves into Money and is reset, then the
					// 1000 win bonus is added.
					PlayerPrefs.SetInt("Money",(PlayerPrefs.GetInt("Money")+PlayerPrefs.GetInt("MoneyLevel")));
					PlayerPrefs.SetInt("MoneyLevel",0);
					
					if(win==true)
						PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money")+1000);
				}
				if(!PlayerPrefs.HasKey("CampaignTime")){
				PlayerPrefs.SetFloat("CampaignTime",0);}
				
				PlayerPrefs.SetFloat("CampaignTime",(PlayerPrefs.GetFloat("CampaignTime")+Time.timeSinceLevelLoad));
				PlayerPrefs.Save();
				// On the last campaign level the timer text shows the accumulated campaign time
				// instead.
				if(PlayerPrefs.GetInt("CLevel") >= campaignLevels.Length-1)
				timerObj.GetComponent<UnityEngine.UI.Text>().text = "You won the game in: "+(Mathf.Round(PlayerPrefs.GetFloat("CampaignTime")*100)/100f)+" seconds";
				if(PlayerPrefs.GetInt("Campaign") == 1){
					moneyObj.active = true;
					moneyObj.GetComponent<UnityEngine.UI.Text>().text = "" + getLocalizedText("GAMEPLAY_UI_MONEYWON") + PlayerPrefs.GetInt("Money") + "";
				}
			timerShown = true;
			}
		}
	}
	
	public void playAudio () {
		if(audioPlayed == false){
			AudioSource myAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
			if(win == true){
				myAudioSource.PlayOneShot(winBellClip,0.5f);
				myAudioSource.PlayOneShot(winClip,0.5f);
			}
			else{
				myAudioSource.PlayOneShot(winBellClip,0.5f);
				myAudioSource.PlayOneShot(loseClip,0.5f);
			}
			audioPlayed = true;
		}
	}
	
	public void CampaignStart () {
	if(PlayerPrefs.GetInt("Campaign") == 1){
	// Publishes the name of the current campaign level under Level; CLevel must be a valid index
	// into campaignLevels.
	PlayerPrefs.SetString("Level",campaignLevels[PlayerPrefs.GetInt("CLevel")]);
	PlayerPrefs.Save();
	Time.timeScale = 1;
	}
	else if (mySpawnTemp != null)
	Destroy(mySpawnTemp);
	}
	
	public bool CampaignCheck () {
		if(PlayerPrefs.GetInt("Campaign") == 1){
			int currentLevel = PlayerPrefs.GetInt("CLevel");
			PlayerPrefs.SetInt("CampaignLength",campaignLevels.Length);
			PlayerPrefs.Save();
			// Example with five levels: CLevel 2 becomes 3 and Level takes the name at index 2; at
			// index 4 the campaign is reset and the menu scene is next.
			if(currentLevel<campaignLevels.Length-1){
			PlayerPrefs.SetInt("CLevel",currentLevel+1);
			Debug.Log(currentLevel);
			PlayerPrefs.SetString("Level",campaignLevels[currentLevel]);
			PlayerPrefs.Save();}
			
			else {
			nextScene = "main";
			PlayerPrefs.SetInt("BeatCampaign",1);
			PlayerPrefs.SetInt("Campaign",0);
			PlayerPrefs.SetInt("CLevel",0);
			PlayerPrefs.SetInt("MoneyLevel",0);
			PlayerPrefs.SetInt("Money",0);
			PlayerPrefs.SetFloat("CampaignTime",0);
			PlayerPrefs.Save();}
			return true;}
		else
		return false;
	}
	
	IEnumerator endGame () {
		playAudio();
		// Update starts this every frame while gameEnd is set; nothing happens until the end clips
		// have finished.
		if(((AudioSource)GetComponent(typeof(AudioSource))).isPlaying == false && audioPlayed == true){
				if(win == true){
				if(myText!=null){
					myText.gameObject.active = true;
					myText.text = getLocalizedText("DIALOGUE_CC_WIN");
				}
					// WaitForSeconds runs on scaled time, so at timeScale 0.1 this is about five
					// real seconds.
					yield return new WaitForSeconds(0.5f);
					// A Player that came back during the wait cancels the win and resumes play.
					if(playerCheck()==false){
				CampaignCheck();
				Time.timeScale = 1;
					if(PlayerPrefs.GetInt("Campaign") != 1)
					Application.LoadLevel(nextScene);
					else
					Application.LoadLevel(Application.loadedLevel);
				}else{
				win = false;
				Time.timeScale = 1;
				if(myText!=null)
					myText.gameObject.active = false;
				}
			}
			else{
				if(myText!=null){
					myText.gameObject.active = true;
					myText.text = getLocalizedText("DIALOGUE_CC_LOSS");
				}
					yield return new WaitForSeconds(0.5f);
					if(enemyCheck()==false){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);}
				else{
				Time.timeScale = 1;
				if(myText!=null)
					myText.gameObject.active = false;
				}
			}
		}
	}
	
	void Update () {
		// A 1.5 second grace period before any end check. If both sides are gone, only the enemy
		// check counts, so the round is lost and not paid.
		if(Time.timeSinceLevelLoad >= 1.5f){
		if(playerCheck()==false && enemyCheck()){
		win = true;
		timeFreeze();
		}
		
		if(enemyCheck()==false){
		win = false;
		timeFreeze();
		}
		
		if(gameEnd==true)
		StartCoroutine(endGame());}
		if(Input.GetButtonDown("Cancel"))
		Application.LoadLevel(1);
	}
	
	public void jumpNext () {
		win = true;
		timeFreeze();
	}
}

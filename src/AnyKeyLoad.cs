/*
 * Loads the named scene when any key goes down and, if toggleAnimation is on, fades the attached
 * Text's alpha up and down between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnyKeyLoad : MonoBehaviour {
	public string scenetoload;
	public bool toggleAnimation;
	public float speed = 5f;
	bool timerstate = true;
	float timer;
	
	void Update () {
		if(toggleAnimation){
		if(timerstate == true)
		timer += Time.deltaTime*speed;
		else
		timer -= Time.deltaTime*speed;
		
		timer = Mathf.Clamp(timer,0f,1f);
		
		Color CC = GetComponent<Text>().color; CC.a = timer; GetComponent<Text>().color = CC;
		
		// Clamping makes exact 0 and 1 reachable here.
		if(timer == 1)
		timerstate = !timerstate;
		else if(timer == 0)
		timerstate = !timerstate;
	}
	
		
		if (Input.anyKeyDown) {
			Application.LoadLevel (scenetoload);
		}
	}
}

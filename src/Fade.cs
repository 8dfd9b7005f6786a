using UnityEngine;

[System.Serializable]
public class Fade : MonoBehaviour
{

	// Var setup
	public float fadeTarget = 0.8f;
	public float fadeSpeed = 0.01f;
	//Update, what more is there to say?
	public virtual void FixedUpdate ()
	{
	//Check if above target
		if(GetComponent<SpriteRenderer>().color.a < fadeTarget){
		//if not, increase alpha by fade speed every frame
		var myColor = GetComponent<SpriteRenderer>().color;
		// Alpha rises by fadeSpeed per physics step, not per rendered frame; at the defaults it
		// takes 80 steps to go from 0 to 0.8.
		myColor.a = GetComponent<SpriteRenderer>().color.a + fadeSpeed;
		GetComponent<SpriteRenderer>().color = myColor;
	}
	//check if above target
		if(GetComponent<SpriteRenderer>().color.a > fadeTarget){
		//you are?well that's fine, just lower it for me
		var myColor = GetComponent<SpriteRenderer>().color;
		// The last step can overshoot the target, so alpha is clamped back to fadeTarget.
		myColor.a = fadeTarget;
		GetComponent<SpriteRenderer>().color = myColor;
}
}
}

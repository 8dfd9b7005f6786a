/*
 * Puts a random entry of messages into myText at Start and on each press of n. It also makes this
 * object's x and y scale pulse between myScaleMin and myScaleMax at speed units per second. Up
 * holds the direction, and flipScale reverses it once the y scale passes a bound.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RandomMessage : MonoBehaviour {

	public Text myText;
	public string[] messages= new string[]{ "Welcome!", "Hi!"};
	public bool Up=false;
	public float myScaleMax=1.5f;
	public float myScaleMin=0.35f;
	public float speed=1f;

	public virtual void Start (){
		// Random.Range with int arguments leaves out the upper bound, so the index runs from 0 to
		// Length-1; an empty array gives an index that is out of range.
		myText.text = messages [UnityEngine.Random.Range(0,messages.Length)];
	}
	public virtual void newMessage (){
		myText.text = messages [UnityEngine.Random.Range(0,messages.Length)];
	}
	public virtual void flipScale (){
		if (Up == false) {
			Up = true;
		} else {

			Up = false;
		}
	}
	public virtual void Update (){
		if (Up == false) {
			// Shrinking continues only while both axes are above myScaleMin, and both move by the
			// same step, for example 1 × 0.0167 ≈ 0.017 per frame at speed 1 and 60 fps.
			if (transform.localScale.x > myScaleMin) {

				if (transform.localScale.y > myScaleMin) {
					Vector3 newScaleX = transform.localScale;
					
					newScaleX.x = transform.localScale.x -(Time.deltaTime*speed);
					transform.localScale = newScaleX;

					Vector3 newScaleY = transform.localScale;
					
					newScaleY.y = transform.localScale.y -(Time.deltaTime*speed);
					transform.localScale = newScaleY;
					
				}
			}

		}else {
			if (Up == true) {
				if (transform.localScale.x < myScaleMax) {

					if (transform.localScale.y < myScaleMax) {
						Vector3 newScaleX = transform.localScale;
						
						newScaleX.x = transform.localScale.x +(Time.deltaTime*speed);
						transform.localScale = newScaleX;
						
						Vector3 newScaleY = transform.localScale;
						
						newScaleY.y = transform.localScale.y +(Time.deltaTime*speed);
						transform.localScale = newScaleY;
						
					}
				}

			}
		}

		// Only y decides the flip: shrinking from 0.36 by 0.02 gives 0.34, which is below 0.35, so
		// Up turns true and growth starts on the next frame.
		if (transform.localScale.y > myScaleMax) {
			flipScale();
		}else {
			if (transform.localScale.y < myScaleMin) {

				flipScale();

			}
		}

		if (Input.GetKeyDown("n")) {
			newMessage();
		}
	}
	public virtual void Main (){
	}
}

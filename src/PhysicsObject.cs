using UnityEngine;

[System.Serializable]
public class PhysicsObject : MonoBehaviour
{
	public Rigidbody2D myRB;
	public float magnitudeValue;
	public float myMag;
	
	public PhysicsObject()
	{
		magnitudeValue = 60;
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		myRB = (Rigidbody2D)GetComponent("Rigidbody2D");
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Stores squared speed so the collision check can compare it without a square root.
		myMag = myRB.velocity.sqrMagnitude;
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		// Kills only when the stored squared speed exceeds magnitudeValue; at the default of 60
		// that is a speed above about 7.75.
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy")//using physics objects to kill
			if(!(myMag <= magnitudeValue)) coll.gameObject.BroadcastMessage("Die");
	}
	
	
	
	
}

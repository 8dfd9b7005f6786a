using UnityEngine;

[System.Serializable]
public class Piston : MonoBehaviour
{
	public float pushForce;
	public Sprite[] pistonSprites;
	public float timer;
	public float cooldown;
	public AudioClip pistonClip;
	
	public Piston()
	{
		pushForce = 100;
		cooldown = 1;
	}
	
	/// <summary>
	/// The sound plays on every touch, but the push and sprite change only happen once the cooldown
	/// has run out.
	/// </summary>
	public virtual void  pushObject (GameObject myobj){
		((AudioSource)GetComponent(typeof(AudioSource))).pitch = Random.Range(0.9f, 1.1f);
		((AudioSource)GetComponent(typeof(AudioSource))).clip = pistonClip;
		((AudioSource)GetComponent(typeof(AudioSource))).Play();
		// Uses a small threshold rather than zero because Update counts the timer down in
		// frame-sized steps and may leave a tiny remainder.
		if(timer <= 0.01f)//if the timer isn't above 0, push that object!
		{
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = pistonSprites[1];//change the piston sprite to offset active
			((Rigidbody2D)myobj.GetComponent(typeof(Rigidbody2D))).AddForce(new Vector2(transform.right.x, transform.right.y) * pushForce);//push object
			// A piston with its own Rigidbody2D gets an equal push in the opposite direction,
			// along its local right axis.
			if(GetComponent("Rigidbody2D")!= null)//if this piston is a physics object
				((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).AddForce(-new Vector2(transform.right.x, transform.right.y) * pushForce);//push me back against whom I am attached
			timer = cooldown;//reset timer with cooldown variable
		}
	}
	
	public virtual void OnCollisionEnter2D (Collision2D otherobj){
		if(otherobj.gameObject.tag == "Player" || 
			otherobj.gameObject.tag == "Enemy" || 
			otherobj.gameObject.tag == "DeadCharacter" || 
			otherobj.gameObject.tag == "PhysicsObject")//if the object is one of these
		{
			// Pushes first, then lets the touched object pick a new direction if any of its
			// scripts handle randomDirection.
			pushObject (otherobj.gameObject);//push the object
			otherobj.gameObject.BroadcastMessage("randomDirection");
		}
	}
	
	public virtual void  Update (){
		// Once the timer reaches zero it is clamped there and the idle sprite is restored every
		// frame.
		if(timer > 0)
		{
			timer = timer - Time.deltaTime;//subtrac time from the timer
		}
		else
		{
			timer = 0;//make the timer zero
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = pistonSprites[0];//reset the piston sprite to the offset inactive
		}
	}
}

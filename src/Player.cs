using UnityEngine;
using System;

[System.Serializable]
public class Player : MonoBehaviour
{
	//default variables
	public float moveSpeed;
	/// <summary>
	/// Fraction of horizontal speed kept each physics step; 0.8 leaves about 11% after 10 steps.
	/// </summary>
	public float stopFriction;
	public float jumpSpeed;
	public float groundDistance;
	public Sprite[] walkingSprites;
	public Sprite jumpSprite;
	public Sprite aliveSprite;
	public Sprite deadSprite;
	public AudioClip deadClip;
	/// <summary>
	/// How far the player is lifted for each collision that qualifies as a step.
	/// </summary>
	public float stairStepHeight;
	/// <summary>
	/// A contact must be at least this far below the player's center to count as a step.
	/// </summary>
	public float stepUpHeight;
	public bool touchingIce;
	private bool colGrounded;
	private bool grounded;
	private float privTimer;
	private int spriteIndex;
	private bool newFrame;
	private Vector3 myScale;
	
	public Player()
	{
		//instantiate default variables
		moveSpeed = 0.25f;
		stopFriction = 0.8f;
		jumpSpeed = 5;
		groundDistance = 0.5f;
		stairStepHeight = 0.1f;
		stepUpHeight = 0.5f;
		// Zero means the parented scale has not been recorded yet.
		myScale = Vector3.zero;
	}
	
	/// <summary>
	/// Adds to the current velocity instead of setting it, so the speed limit comes from Friction.
	/// The factor of 125 with deltaTime gives about 31 units per second of input at the default
	/// moveSpeed.
	/// </summary>
	public virtual void Movement()
	{
		//if the rigidbody of the player is a physics object
		if(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).gravityScale != 0)
			((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = new Vector2(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.x + Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime * 125, ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y);//then only move the player on the x axis
		else//if the rigidbody of the player is not a physics object
			((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = new Vector2(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.x + Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime * 125, ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y + Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime * 125);//move the player in any direction
	}
	
	public virtual void Friction()
	{
		//performs the friction function
		//scales our velocity down by the stop friction
		Vector2 tempVel = ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity;
		// Without this damping, speed would keep growing for as long as input is held.
		tempVel.x = tempVel.x * stopFriction;
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = tempVel;
		
		// In zero gravity the vertical axis is steered too, so it gets the same damping.
		if(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).gravityScale == 0)//if the player has no gravity
		{
			tempVel = ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity;
			tempVel.y = tempVel.y * stopFriction;//also apply the friction stop on the y axis
			((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = tempVel;
		}
	}
	
	/// <summary>
	/// Casts three rays 0.25 apart so the player still counts as grounded when standing on an edge.
	/// </summary>
	public virtual bool groundCheck (){
		RaycastHit2D groundRay = Physics2D.Raycast(transform.position, -Vector2.up, groundDistance);//raycast that's created out from the middle of the object
		Vector3 rayLeft = transform.position;//instantiate this value
		rayLeft.x = rayLeft.x - 0.25f;//create raycasts on the left and right sides of the player as well
		Vector3 rayRight = transform.position;
		rayRight.x = rayRight.x + 0.25f;
		Vector2 rayLeftDistance = -Vector2.up;
		Vector3 groundRayDistance = -Vector3.up;
		Vector3 rayRightDistance = -Vector3.up;
		
		//instantiate raycasts
		RaycastHit2D groundRayLeft = Physics2D.Raycast(rayLeft, -Vector2.up, groundDistance);
		RaycastHit2D groundRayRight = Physics2D.Raycast(rayRight, -Vector2.up, groundDistance);
		
		//These ifs check if the ray has hit anything, and has recorded the distance from the object
		//used for child objects, like pistons because if we don't find their distance from the top (which is much higher than the sprite's top) we might be on a platform and not touching from the top.
		if(groundRay.collider != null)
		{
			// The distances here only feed the debug rays and do not affect the result.
			groundRayDistance.y = groundRay.distance;
			Debug.DrawRay(transform.position, -groundRayDistance, Color.blue);//draw the ray for testing uses
		}
		if(groundRayLeft.collider != null)
		{
			rayLeftDistance.y = groundRayLeft.distance;
			Debug.DrawRay(rayLeft, -rayLeftDistance, Color.red);
		}
		if(groundRayRight.collider != null)
		{
			rayRightDistance.y = groundRayRight.distance;
			Debug.DrawRay(rayRight, -rayRightDistance, Color.green);
		}
		
		
		//if the middle, left or right ray hits something that isn't an enemy, the player is grounded
		//otherwise the player is grounded only if a collision says so
		
		if((groundRay.collider != null && groundRay.collider.tag != "Enemy")|| (groundRayLeft.collider != null && groundRayLeft.collider.tag != "Enemy") || (groundRayRight.collider != null && groundRayRight.collider.tag != "Enemy"))
			return true;
		else
		{
			// When no ray hits, it relies on colGrounded, which OnCollisionStay2D sets for blocks
			// below.
			if (colGrounded != true) return false;
			return true;
		}
	}
	
	/// <summary>
	/// Refuses the jump while rising faster than 0.1, which stops repeated jumps during the frames
	/// groundCheck still reports ground.
	/// </summary>
	public virtual void Jump()
	{					
		//make sure that the player isn't already jumping, then make them able to jump with the air velocity
		if(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y <= 0.1f)
		{
			((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = new Vector2(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.x, jumpSpeed);
		}
	}
	
	public virtual void Revive()
	{
		//making the player's rigidbody unable to spin
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).fixedAngle = true;
		//Changing the player sprite to the alive sprite
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = aliveSprite;
		//Setting the rotation of the game object
		var temp = transform.rotation;
		// The rotation is set through euler angles, which requires copying the struct, changing it
		// and assigning it back.
		var tempAngles = temp.eulerAngles;
		tempAngles.z = 0;
		temp.eulerAngles = tempAngles;
		transform.rotation = temp;
		//Setting the sorting order for the sprite (above or below certain other objects, default 0)
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sortingOrder = 1;
		//tagging the game object as a player
		gameObject.tag = "Player";
		//enable this script so that the player can be controlled again
		enabled = true;
	}
	
	public virtual void Die()
	{
		//making the player's rigidbody able to spin
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).fixedAngle = false;
		//Changing the player sprite to the dead sprite
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = deadSprite;
		//Setting the rotation of the game object
		var temp = transform.rotation;
		var tempAngles = temp.eulerAngles;
		// Lays the body on its side, and the freed rotation lets physics tumble it.
		tempAngles.z = 90;
		temp.eulerAngles = tempAngles;
		transform.rotation = temp;
		//Setting the sorting order for the sprite (above or below certain other objects, default 0)
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sortingOrder = -1;
		//playing a dying noise
		((AudioSource)GetComponent(typeof(AudioSource))).clip = deadClip;//setting the clip
		((AudioSource)GetComponent(typeof(AudioSource))).Play();//playing it
		//setting the tag as a dead character
		gameObject.tag = "DeadCharacter";
		//disabling this script so that the player is unable to function, almost is a paralyzer
	 	//in case there are any pistons this script provides the most hackable way to disable the player while the moving platform is active.
		enabled = false;
		//tracking deaths (super useful later on for level analysis, etc.)
		if(PlayerPrefs.GetInt("Campaign") == 1)
		{
            // Deaths are counted only when the Campaign setting is 1.
            PlayerPrefs.SetInt("PlayerDeaths", (PlayerPrefs.GetInt("PlayerDeaths") + 1));//add to the player death's playerpref, which stores deaths
            PlayerPrefs.Save();
		}
	}
	
	public virtual void iterateWalkSprites()
	{
		//this checks to see if the sprite has gone through one iteration
		//then increases the sprite index
		//so the animation isn't too quick
		// The frame advances only after spriteTimer has raised newFrame, about every 0.3 seconds,
		// not every call.
		if(newFrame == true)
		{
 			spriteIndex = spriteIndex + 1;
			newFrame = false;
		}
		//these checks make sure the sprite index doesnt go outside what should be in memory
		if(spriteIndex > walkingSprites.Length -1)
			spriteIndex = 0;
		//then the walking sprite is set to whatever spot in the sprite array is determined by the sprite index
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = walkingSprites[spriteIndex];
		//these flip the player horizontally depending on the direction of the input
		if((transform.parent == null))//if the player has no parent
		{		
			if(Input.GetAxis("Horizontal") > 0)
			{
				var temp = transform.localScale;
				temp.x = 1;
				transform.localScale = temp;
			}
			if(Input.GetAxis("Horizontal") < 0)
			{
				var temp4 = transform.localScale;
				temp4.x = -1;
				transform.localScale = temp4;
			}
		}
		else
		{
			// When parented, the first scale seen is kept, so flipping keeps the size the parent
			// gave.
			if(myScale == Vector3.zero)//if my scale hasn't been determined
				myScale = transform.localScale;

			if(Input.GetAxis("Horizontal") > 0)
			{
				var vec3 = transform.localScale;
				vec3.x = myScale.x;
				transform.localScale = vec3;
			}
			if(Input.GetAxis("Horizontal") < 0)
			{
				var vec4 = transform.localScale;
				vec4.x = myScale.x * -1;
				transform.localScale = vec4;
			}
		}

	}

	public virtual void resetSprite()
	{
		//resets the walking sprite if there is no input
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = aliveSprite;
		//will also replace the walking sprite if they are jumping
		if(!groundCheck())
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = jumpSprite;
	}
	
	/// <summary>
	/// newFrame is raised once privTimer passes 0.3 seconds, which sets the walk animation rate.
	/// </summary>
	public virtual void spriteTimer()
	{
		privTimer = privTimer + Time.deltaTime;//adding the time to the priv timer
		
		if(privTimer > 0.3f)//if priv timer is going above 0.3 first testing using 0.5 is slow
		{
			privTimer = 0;//reset priv timer
			newFrame = true;//then set the newframe bool to true
		}
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Returns to level 0 when the width is more than 20 below 800, the smallest of the three
		// listed widths.
		if ((800 - Screen.width > 20) && (1280 - Screen.width > 20) && (1600 - Screen.width > 20))
		{
			Application.LoadLevel(0);
		}

		// Returns to level 0 when the height is more than 20 below 600.
		if ((600 - Screen.height > 20) && (720 - Screen.height > 20) && (900 - Screen.height > 20) && (1200 - Screen.height > 20))
		{
			Application.LoadLevel(0);
		}

		
		//checks if the game object is moving, and if the ground is underneath it
		//then makes the sprite iterate
		// Movement runs before the ground checks, so input still applies while in the air.
		Movement();
		if(Input.GetAxis("Horizontal") != 0 && groundCheck() == true)
		{
			iterateWalkSprites();
		}
		else//else the player player returns to the alive sprite. 
			//this also happens in a frame or two after the level is loaded. messy, but no way to stop it, apparently.
			resetSprite();
		
		// Groundcheck is called again here, so jumping uses the same rays as the sprite choice.
		if (Input.GetButton("Jump") && groundCheck() == true)//if the inpute button is jump, as set in unity input manager. and the ground is underneath them
			Jump ();//execute the jump

		spriteTimer();//activate the sprite timer
	}
	
	public virtual void FixedUpdate()
	{
		//using fixed update for friction, which will be performed on ate intervals.
		//this makes exceptions for if the object is on ice, so we can use all forces
		// Friction is skipped on ice, so speed keeps building while input is held.
		if(touchingIce != true)//if not touching ice
			Friction();
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		//used for stairstepping
		//the player can step upward by stepping on the corner of the object they're colliding with
		// Only contacts well below the center count, so the top of a box does not lift the player
		// into the air.
		if(coll.contacts[0].point.y <= transform.position.y-stepUpHeight && groundCheck() == true)//if we collide with the body of the object below us the the mid height
			//not the top of the box collider, to avoid stepping into the air, taking damage from traps, etc
		{
			// A near-horizontal normal means a side hit, so this is the corner of a step and not
			// the floor.
			if(coll.contacts[0].normal.y <= 0.1f)//if the contact points are level with the ground
			{
				var tempVec = transform.position;//the player will suddenly be lifted into the air
				tempVec.y = transform.position.y + stairStepHeight;//the vertical movement value is set with the steps
				transform.position = tempVec;//rendered out
			}
		}
	}
	
	/// <summary>
	/// Leaving any collider clears the flag, even while still touching a block.
	/// </summary>
	public virtual void OnCollisionExit2D(Collision2D coll2)
	{
		//keeping track of leaving what we know are grounded values
		colGrounded = false;
	}
	
	public virtual void OnCollisionStay2D(Collision2D coll2)
	{
		
		//if we hit a platform, the contact point is close to 0 though (that is, the top of the player and the object is level) and the player is considered grounded, we can jump from the platform
		if(coll2.collider.tag == "Block")
			if(coll2.collider.transform.position.y < transform.position.y)//making sure we're touching the top box collider
				if(coll2.contacts[0].normal.y >= 0.1f)//then we can land ons ome off ground platforms
					colGrounded = true;
		//if we hit an edge, though, we shouldnt be able to jump again
		if(coll2.gameObject.tag == "Ice")
			touchingIce = true;//activate ice checker
		else
			touchingIce = false;//what we believe is false
	}
	
	/// <summary>
	/// Gravity is never restored here, so Movement and Friction keep using the free-flying rules.
	/// </summary>
	public virtual void  NoGravity (){
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).gravityScale = 0;
	}
}

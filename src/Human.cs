/*
 * Drives a character that walks on its own: each physics step applies friction unless on ice,
 * pushes it along its direction, jumps gaps and picks a walking or airborne sprite. Periodic
 * checks may reverse it when it barely moves, and collisions lift it over low steps. Die and
 * Revive switch it between the DeadCharacter and Enemy tags that Game counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Human : MonoBehaviour {
	public float moveForce=5;
	public float jumpForce=5;
	public Sprite[] walkingSprites;
	public Sprite jumpSprite;
	public Sprite aliveSprite;
	private float privTimer;
	private int spriteIndex;
	private bool newFrame;
	public bool randomDirectionBool;
	public AudioClip deadClip;
	public float timer;
	public float stairStepHeight=0.15f;
	public float stepUpHeight=0.49f;
	public float skill=0.5f;
	private Vector3 myScale=Vector3.zero;
	public SpriteRenderer myRenderer;
	public bool touchingIce;
	
	public void randomColor () {
		SpriteRenderer myRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		Color newColor;
		newColor.r = Random.Range(0.6f, 1f);
		newColor.g = Random.Range(0.6f, 1f);
		newColor.b = Random.Range(0.2f, 1f);
		newColor.a = 1;
		myRenderer.color = newColor;
	}
	
	public void randomDirection () {
		if(randomDirectionBool == true){
			// The integer overload excludes the upper bound, so this is -1 or 0 and the current
			// direction flips about half the time.
			int randomInt = Random.RandomRange(-1,1);
			if(randomInt < 0)
			moveForce = -moveForce;
		}

	}
	
	public IEnumerator checkStuck () {
		Vector3 oldPosition = transform.position;
		yield return new WaitForSeconds(0.2f);
		// Moving at most 0.1 units in 0.2 s counts as stuck.
		if(Vector2.Distance(oldPosition,transform.position) <= 0.1f)
		randomDirection();
	}
	
	void Start () {
		randomColor();
		randomDirection();
		skill = Random.Range(0.1f, 0.7f);
		myRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}
	
	public void Jump () {
		if(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y <= 0.1f){
			Vector2 v = ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity;
			v.y = jumpForce;
			((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = v;
		}
	}
	
	public void Die () {
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).fixedAngle = false;
		Quaternion rot = transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.z = 90;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sortingOrder = -1;
		((AudioSource)GetComponent(typeof(AudioSource))).clip = deadClip;
		((AudioSource)GetComponent(typeof(AudioSource))).pitch = Random.Range(0.9f, 1.1f);
		((AudioSource)GetComponent(typeof(AudioSource))).Play();
		// Game no longer counts this character as an Enemy, and disabling the component stops
		// FixedUpdate.
		gameObject.tag = "DeadCharacter";
		enabled = false;
	}
	
	public void Revive () {
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).fixedAngle = true;
		Quaternion rot = transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.z = 0;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sortingOrder = 0;
		gameObject.tag = "Enemy";
		enabled = true;
	}

	public void jumpLogic () {
		Vector3 directionChecker = transform.position;
		if(moveForce>0){
			directionChecker.x += skill;
		}
		else{
			directionChecker.x -= skill;
		}
		// A probes skill units ahead, B under the feet; a jump needs no ground ahead while
		// standing on a Block, so it leaps off edges.
		RaycastHit2D blockedCheckA = Physics2D.Raycast(directionChecker,-Vector2.up, .5f);
		RaycastHit2D blockedCheckB = Physics2D.Raycast(transform.position,-Vector2.up, .5f);
		if(blockedCheckA.collider == null && blockedCheckB.collider != null && blockedCheckB.collider.tag != "Enemy" && blockedCheckB.collider.tag == "Block"){
			Jump();
		}
	}
	
	public void Movement () {
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = new Vector2(((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.x + moveForce * Time.deltaTime*250, ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity.y);
		jumpLogic();
	}
	
	public void Friction () {
		Vector2 v = ((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity;
		v.x = v.x*.8f;
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).velocity = v;
	}
	
	public void iterateWalkSprites () {
		if(newFrame == true){
			spriteIndex++;
			newFrame = false;
		}
		// spriteTimer sets newFrame every 0.25 s, so the frame advances at that rate and wraps to
		// 0.
		if(spriteIndex > walkingSprites.Length-1)
		spriteIndex = 0;
		myRenderer.sprite = walkingSprites[spriteIndex];
		
		// Unparented characters face by setting x scale to ±1; parented ones keep the first seen
		// local scale and flip only its sign.
		if(transform.parent == null){
			if(moveForce > 0){
				Vector3 v = transform.localScale;
				v.x = 1;
				transform.localScale = v;
			}
			if(moveForce < 0){
				Vector3 v2 = transform.localScale;
				v2.x = -1;
				transform.localScale = v2;
			}
		}
		else{
			if(myScale==Vector3.zero)
			myScale = transform.localScale;
			if(moveForce > 0){
				Vector3 v4 = transform.localScale;
				v4.x = myScale.x;
				transform.localScale = v4;
			}
			if(moveForce < 0){
				Vector3 v3 = transform.localScale;
				v3.x = -myScale.x;
				transform.localScale = v3;
			}
		}
	}
	
	public void spriteTimer () {
		privTimer += Time.deltaTime;
		if (privTimer > 0.25f) {
			privTimer = 0;
			newFrame = true;
		}
	}
	
	void FixedUpdate () {
		timer += Time.deltaTime;
		if(touchingIce != true){
			Friction();
		}
		Movement();
		if(timer >= 0.3f){
			StartCoroutine(checkStuck());
			timer = 0;
		}
		RaycastHit2D blockedCheck = Physics2D.Raycast(transform.position,-Vector2.up, .5f);
		if(tag != "DeadCharacter"){
			// Nothing within 0.5 units below means airborne, so the jump sprite shows.
			if(blockedCheck.collider == null){
				myRenderer.sprite = jumpSprite;
			}else
			iterateWalkSprites();
		}
		spriteTimer();
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		// Example: at y 2 with stepUpHeight 0.49, a first contact above 1.51 that is not flat
		// ground lifts the body by stairStepHeight, stepping over low ledges.
		if(coll.contacts[0].point.y > transform.position.y-stepUpHeight){
			if(coll.contacts[0].normal.y != 1){
				Vector3 v = transform.position;
				v.y = transform.position.y+stairStepHeight;
				transform.position = v;
			}
		}
		
	}
	
	void OnCollisionStay2D(Collision2D coll2){
		// The flag follows the last colliding object reported, so any non-Ice contact clears it.
		if(coll2.gameObject.tag == "Ice"){
			touchingIce = true;
		}
		else{
			touchingIce = false;
		}
	}
	
	public void NoGravity(){
		((Rigidbody2D)GetComponent(typeof(Rigidbody2D))).gravityScale = 0;
	}
}

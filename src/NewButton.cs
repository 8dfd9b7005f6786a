using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NewButton : MonoBehaviour
{
	//default variables
	public GameObject[] door;//reference the door game objects. they're an array so we can have more than one
	/// <summary>
	/// Cleared whenever the time scale changes, which makes Update search for the doors again.
	/// </summary>
	public bool found;
	public float currentTimeScale;
	public Sprite[] sprites;
	private SpriteRenderer myRenderer;
	
	
	// Use this for initialization
	public virtual void Start()
	{
		//assign variables
		myRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}
	
	/// <summary>
	/// Each door is flipped on its own, and the button sprite follows the last door in the list.
	/// </summary>
	public virtual void  gateSwitch (){
		//function to flip the state of a door
		for(int i = 0;(i < door.Length);i++)
		{
			//go through the doors, if the door is active
			if(door[i].active == true)
			{
				door[i].active = false;//deactivate it if it was active
				myRenderer.sprite = sprites[0];//also change the button sprite
			}
			else//if the door is not active
			{
				door[i].active = true;//make it active
				myRenderer.sprite = sprites[1];//also change hte button swithc
			}
		}
	}
	
	/// <summary>
	/// Prefers objects that share this button's name, and only falls back to any door named Door,
	/// Door(Clone) or "Door(Clone) " when none share it.
	/// </summary>
	public virtual void  doorCheck (){
		//function to find the doors
		currentTimeScale = Time.timeScale;//find the current time scale
		// Searches every object in the scene, so a call costs time in proportion to the scene's
		// size.
		GameObject[] ourGameObjects = (GameObject[])Object.FindObjectsOfType(typeof(GameObject));//find all game objects
		
		var gameO = new Array();//tempopay array
		//we used two arrays here because we didn't know how large the array should be beforehand, so. Array is more flexible
		
		for(int i = 0;(i < ourGameObjects.Length);i++)
		{
			//go through all game objects
			if((ourGameObjects[i].gameObject.name == transform.gameObject.name && ourGameObjects[i] != gameObject))//if the game object has the same name as us, also not us
				gameO.Add(ourGameObjects[i]);//add those objects to the array
		}
		
		
		// When the fallback finds no doors either, door becomes an empty array and presses do
		// nothing.
		if(gameO.length > 0)//if we've collected any game objects in the array
			door = (GameObject[])gameO.ToBuiltin(typeof(GameObject));//assign it to the door array
		else
		{//if (no game objects with the same name) exist..
						
			for(int i = 0;(i < ourGameObjects.Length);i++)//iterate through all game objects
			{
				//go through and find the doors!
				//the most common names should be "Door", "Door(Clone)", and "Door(Clone) " 
				if(ourGameObjects[i].gameObject.name == "Door(Clone)" || ourGameObjects[i].gameObject.name == "Door" || ourGameObjects[i].gameObject.name == "Door(Clone) ")
					gameO.Add(ourGameObjects[i]);//add to the array
			}
			
			door = (GameObject[])gameO.ToBuiltin(typeof(GameObject));//assign to the door array
		}
	}
	
	public virtual void Update()
	{
		// Waits until the button has no parent, so doors are searched for only after it is placed
		// in the level.
		if(!found && gameObject.transform.parent == null)//no give time for things to spawn, find the doors the first time this isn't a childed object
		{
			doorCheck();
			found = true;
		}
		// A change in time scale is taken as the cue that more doors may now exist.
		if(currentTimeScale != Time.timeScale)//in place to let doors change if there are multiple doors within the game but the button appeared in different times
			found = false;
	}
	
	public virtual void OnTriggerEnter2D(Collider2D otherobj)
	{
		//if an object collides with the button
		if(otherobj.tag == "Player" || otherobj.tag == "Enemy" || otherobj.tag == "Activator")//if the object is tagged as a player, enemy or activator
			if (door != null){
				// With two or more doors in opposite states, one press swaps them, which works
				// like a gate.
				gateSwitch();
			}
	}
}

using UnityEngine;

[System.Serializable]
public class RezNode : MonoBehaviour
{
	
	//the rez node is an object in the game that revives dead characters
	//the player and the dumb enemy use a few game objects, so we need to check for them
	
	public virtual void OnTriggerEnter2D(Collider2D myobj)
	{
		//via checking by tag
		if(myobj.gameObject.tag == "Untagged" || myobj.gameObject.tag == "DeadCharacter")
		{
			//if the object is the player game object or a clone of the player game object
			if(myobj.gameObject.name == "PlayerCharacter(Clone)" || myobj.gameObject.name == "PlayerCharacter")
				myobj.gameObject.BroadcastMessage("Revive");
			//if the object is a dumb enemy, or a clone of a dumb enemy
			if(myobj.gameObject.name == "DumbEnemy" || myobj.gameObject.name == "DumbEnemy(Clone)")
				myobj.gameObject.BroadcastMessage("Revive");
		}
	}
	
	//also execute while in trigger
	//That said, the trigger shouldn't affect living objects because it could cause bugs, so the tags need to be right
	public virtual void OnTriggerStay2D(Collider2D myobj)
	{
		//exact same code, for all triggers remaining.
		//via checking by tag
		if(myobj.gameObject.tag == "Untagged" || myobj.gameObject.tag == "DeadCharacter")
		{
			//if the object is the player game object or a clone of the player game object
			if(myobj.gameObject.name == "PlayerCharacter(Clone)" || myobj.gameObject.name == "PlayerCharacter")
				myobj.gameObject.BroadcastMessage("Revive");
			//if the object is a dumb enemy, or a clone of a dumb enemy
			if(myobj.gameObject.name == "DumbEnemy" || myobj.gameObject.name == "DumbEnemy(Clone)")
				myobj.gameObject.BroadcastMessage("Revive");
		}
	}
}

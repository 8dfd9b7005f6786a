using UnityEngine;

[System.Serializable]
public class Trigger : MonoBehaviour
{
	
	/// <summary>
	/// Kills on entry only; a character already inside when it revives is not killed again.
	/// </summary>
	public virtual void  OnTriggerEnter2D (Collider2D otherobj){
		//if the object entering the trigger is a player or an enemy, make it die
		if(otherobj.tag == "Player" || otherobj.tag == "Enemy")
			otherobj.BroadcastMessage("Die");
	}
}

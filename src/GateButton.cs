using UnityEngine;
[System.Serializable]
public class GateButton : MonoBehaviour
{
	//GateButton is used to refer to both GateButtons and GateButtonOneWays since they use the same controlling script
	public GameObject door;//reference the door game object
	
	/// <summary>
	/// Toggles the door's active state, so a second press undoes the first.
	/// </summary>
	public virtual void  gateSwitch (){
		if(door.active == true)//if the gate is opened
			door.active = false;//close it
		else//obviously, if it's not already open
			door.active = true;//open it
	}
	
	/// <summary>
	/// Every Player or Enemy entry flips the door, so two entries in a row leave it as it was.
	/// </summary>
	public virtual void   OnTriggerEnter2D (Collider2D otherobj){
		//if the object entering the trigger is a player or if it's its own kind, execute the switch function
		if(otherobj.tag == "Player" || otherobj.tag == "Enemy")
			gateSwitch ();//execute the switch function
	}
}

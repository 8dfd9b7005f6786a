using UnityEngine;

[System.Serializable]
public class Rotator : MonoBehaviour
{
	public float mySpeed;
	
	public Rotator()
	{
		mySpeed = 0.1f;
	}
	
	//game object to use for movers/rotators
	//need to use fixedupdate here
	public virtual void FixedUpdate()
	{
		// Runs in FixedUpdate, so mySpeed is degrees per physics step rather than per second.
		transform.Rotate(0, 0, mySpeed);//perform the rotation
	}
}

using UnityEngine;

[System.Serializable]
public class Jump : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		// Level index 6 is excluded, so a player there does not trigger jumpNext; enemies are
		// always destroyed.
		if(other.tag == "Player" && Application.loadedLevel != 6)//if the other object is tagged as a player, and it's not quicksand
			GameObject.Find("Game").BroadcastMessage("jumpNext");
		else if(other.tag == "Enemy")
			Object.Destroy(other.gameObject);
	}
}

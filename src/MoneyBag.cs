using UnityEngine;

[System.Serializable]
public class MoneyBag : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter2D(Collider2D myobj)
	{
		//if the other thing colliding with the money is the player
		if(myobj.gameObject.tag == "Player"){
			//if the money playerpref exists
			if(PlayerPrefs.HasKey("MoneyLevel")){
				// Each pickup adds 100 and saves at once, so the total survives a crash or quit.
				PlayerPrefs.SetInt("MoneyLevel", (PlayerPrefs.GetInt("MoneyLevel") + 100));//add 100 to the playerpref
				PlayerPrefs.Save();
				Object.Destroy(gameObject);
			}	
			else{//if no such playerpref exists
				// The first pickup creates the key with its 100, and the bag goes.
				PlayerPrefs.SetInt("MoneyLevel", 100);//create one
				PlayerPrefs.Save();
				Object.Destroy(gameObject);
			}
			
		}//if the money collides with the enemy
		// An enemy touching the bag destroys it without adding money.
		if(myobj.gameObject.tag == "Enemy")
			Object.Destroy(gameObject);
	}
}

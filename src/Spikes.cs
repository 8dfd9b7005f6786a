/*
 * Kills a player or enemy that enters or leaves the trigger, playing sliceSound, and destroys
 * itself together with any Deletor-tagged object it touches.
 */
using UnityEngine;

[System.Serializable]
public class Spikes : MonoBehaviour
{
    public AudioClip sliceSound;

	public virtual void  OnTriggerEnter2D (Collider2D otherobj){
		if(otherobj.tag == "Deletor")
		{
			Object.Destroy(gameObject);
			// The Deletor is destroyed 0.01 seconds later, not within this call.
			Object.Destroy(otherobj.gameObject, 0.01f);
		}
		if(otherobj.tag == "Player" || otherobj.tag == "Enemy"){
			otherobj.BroadcastMessage("Die");
            ((AudioSource)GetComponent(typeof(AudioSource))).clip = sliceSound;
            ((AudioSource)GetComponent(typeof(AudioSource))).Play();
        }
	}

	/// <summary>
	/// Exit repeats the enter checks, so a player or enemy is sent Die again as it leaves.
	/// </summary>
	public virtual void OnTriggerExit2D(Collider2D otherobj)
	{
		if (otherobj.tag == "Deletor")
		{
			Object.Destroy(gameObject);
			Object.Destroy(otherobj.gameObject, 0.01f);
		}
		if (otherobj.tag == "Player" || otherobj.tag == "Enemy")
		{
			otherobj.BroadcastMessage("Die");
            ((AudioSource)GetComponent(typeof(AudioSource))).clip = sliceSound;
            ((AudioSource)GetComponent(typeof(AudioSource))).Play();
        }
	}
}

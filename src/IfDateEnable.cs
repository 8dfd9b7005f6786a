/*
 * On start, activates myObject only when today's month and day match myMonth and myDay, otherwise
 * destroys it; either way the component removes itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class IfDateEnable : MonoBehaviour {
	public int myMonth = 1;
	public int myDay = 13;
	public GameObject myObject;
	
	void Start () {
		DateTime myDate = System.DateTime.Now;
		if(myDate.Month == myMonth && myDate.Day == myDay){
			Debug.Log("It's TODAY!");
			myObject.active = true;
			Destroy(this);
		}
		else{
			Destroy(myObject.gameObject);
			Destroy(this);
		}
		Debug.Log(myDate.Month);
		Debug.Log(myDate.Day);
		}
}

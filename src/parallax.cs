/*
 * Gives a layer parallax: each axis is set to its start position plus the camera's coordinate
 * times the axis speed. With speedX 0.5 and the camera at x 10, the layer sits 5 units right of
 * its start; the default speedY of 0 keeps it fixed vertically.
 */
using UnityEngine;

[System.Serializable]
public class parallax : MonoBehaviour {

public GameObject maincam;
public float speedX = 0.00001f;
public float speedY;
public float startPosX;
public float startPosY;
// Use this for initialization
public virtual void Start () {
	startPosX = this.transform.position.x;
	startPosY = this.transform.position.y;
}

// Update is called once per frame
public virtual void  Update () {
	var newPosX = startPosX + maincam.transform.position.x * speedX;
	this.transform.position = new Vector3(
		newPosX,
		this.transform.position.y,
		this.transform.position.z);
	var newPosY = startPosY + maincam.transform.position.y * speedY;
	this.transform.position = new Vector3(
		this.transform.position.x,
		newPosY,
		this.transform.position.z);
	}
}

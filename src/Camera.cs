/*
 * Follows a target at a fixed offset: the object tagged Editor while timeScale is 0, when zoom
 * input also works, otherwise the Player if one exists.
 */
using UnityEngine;

[System.Serializable]
public class Camera : MonoBehaviour {
	public GameObject target;
	public Vector3 offset;
	public bool editormode;
	
	void Update () {
		if (Time.timeScale == 0){
		editormode = true;}else{
		editormode = false;
		}
		if(editormode == true) {
			target = GameObject.FindGameObjectWithTag("Editor");
		} else if(GameObject.FindGameObjectWithTag("Player")) {
			target = GameObject.FindGameObjectWithTag("Player");}
			transform.position = target.transform.position + offset;
			if(editormode==true)
			CameraZoomLogic();
	}
	
	void LateUpdate () {
		// Runs after every Update, so the camera uses the target's final position for the frame.
		transform.position = target.transform.position + offset;
	}
	
	void CameraZoomLogic () {
		if (Input.GetButtonDown("Camera Reset")) GetComponent<UnityEngine.Camera>().orthographicSize = 5f;
		GetComponent<UnityEngine.Camera>().orthographicSize += Input.GetAxisRaw("Camera Zoom")*.2f;
		if (!(GetComponent<UnityEngine.Camera>().orthographicSize >= 2)) GetComponent<UnityEngine.Camera>().orthographicSize = 2f;
	}
}

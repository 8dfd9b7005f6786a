/*
 * Empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class EditorControls : MonoBehaviour {
	public EditorControls () {
	}
	
	void Start () {
	}
	
	void Update () {
	}
}

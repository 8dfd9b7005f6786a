using UnityEngine;

/// <summary>
/// A level modifier, added by LevelIO.SpawnLine to the object of a "Modifier" line once it has a name.
/// The name holds the action and, in parentheses, the name of the objects to act on, each argument
/// ended by a dot: "Color(I.R.G.B.A.)" colours them with 0-255 channels, "Trigger(I)" makes their
/// colliders triggers. ColorBlockGen.SetColorOutput writes such lines.
/// </summary>
[System.Serializable]
public class Modifier : MonoBehaviour {

	public virtual void Start () {
		// The tag makes WriteLevel and WriteTemp save the modifier again with the level.
		gameObject.tag = "Modifier";
		string action = name.Substring(0, name.IndexOf("("));
		string[] args = name.Substring(name.IndexOf("(") + 1).TrimEnd(')').Split('.');
		var objs = (GameObject[]) GameObject.FindObjectsOfType(typeof(GameObject));
		for (var f=0;f<objs.Length;f++) {
			if (objs[f].name == args[0]) {
				if (action == "Color") {
					objs[f].GetComponent<SpriteRenderer>().color = new Color(float.Parse(args[1])/255f, float.Parse(args[2])/255f, float.Parse(args[3])/255f, float.Parse(args[4])/255f);
				} else if (action == "Trigger") {
					objs[f].GetComponent<Collider2D>().isTrigger = true;
				}
			}
		}
	}
}

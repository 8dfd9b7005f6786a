/*
 * Each Swap hides buttonArray[index], advances index and shows the next object, wrapping from last
 * to first.
 */
using UnityEngine;

[System.Serializable]
public class ButtonSwap : MonoBehaviour
{
	public int index;
	public GameObject[] buttonArray;
	
	public virtual void Swap()
	{
		buttonArray[index].gameObject.active = false;
		index++;
		if (index > buttonArray.Length-1)
			index = 0;
		buttonArray[index].gameObject.active = true;
	}
}

// Stand-in for Unity's UI module (UnityEngine.UI): the Text and InputField components the scripts in
// src/ read and write. Not Unity; see README.md.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0, 0, 0, 1);
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

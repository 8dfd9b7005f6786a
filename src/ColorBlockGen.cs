/*
 * Turns the sprite in Image into a grid of spawned block objects, one per pixel that is not fully
 * transparent, each tinted with that pixel's colour. Setting generate in the Inspector runs the
 * pipeline in Update once: build the palette from the image, drop near-duplicate colours, spawn
 * the blocks, then write the palette to a text file. SpawnBlock reads palette to name each block,
 * so the palette must be rebuilt first.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class ColorBlockGen : MonoBehaviour
{

public Texture2D Image;
public GameObject block;
public Color[] palette;
/// <summary>
/// Checked every frame and cleared after one run, so each tick of the box generates once.
/// </summary>
public bool generate=false;
public Vector3 scale = new Vector3(1,1,1);
public float PosMod = 0.1f;
/// <summary>
/// Colours whose RGBA distance is below this count as one colour in RemoveDuplicates.
/// </summary>
public float colorSensitivity = 0.01f;
public string output;

	public virtual void Start () {
	}


	public virtual void SpawnBlock () {
		// give each pixel a colorcube :3
		for (var x=0;x<Image.width;x++){
			for (var y=0;y<Image.height;y++){

				if (Image.GetPixel(x,y).a!=0) {
					// Pixel (x,y) lands at world (x,y,0) times PosMod. With PosMod 0.1, pixel (3,5)
					// lands at (0.3,0.5,0).
					GameObject spritePix= (GameObject) Instantiate(block, new Vector3(x,y,0)*PosMod, Quaternion.identity);

					spritePix.transform.localScale=scale;
					spritePix.GetComponent<SpriteRenderer>().color=Image.GetPixel(x,y);
					// Starting the best distance at 1 means a palette entry is chosen only if it
					// is nearer than 1; otherwise the index stays 0.
					float temp= 1;
					var closestColor = 0;
					for (var f=0;f<palette.Length;f++){
						var a = (Vector4)Image.GetPixel(x,y);
						var b = (Vector4)palette[f];
						// The Vector4 values convert to Vector3 here, so alpha is ignored when
						// matching.
						if (Vector3.Distance (a,b)<temp) {
							temp = Vector3.Distance (a,b);
							closestColor = f;
						}}
						spritePix.name=""+closestColor;
					}
				}
			}
		}


	/// <summary>
	/// Keeps a colour only if no earlier entry lies within colorSensitivity and its alpha is not
	/// zero. The inner loop counts the colour itself, so a count of 1 means it is the first of its
	/// kind.
	/// </summary>
	public virtual Color[] RemoveDuplicates (Color[] myPal) {

		var palList = new List<Color>();
		for (var f=0;f<myPal.Length;f++){
			var colors = 0;
			for (var g=0;g<=f;g++){
				var another = (Vector4) myPal[g];
				var another2 = (Vector4) myPal[f];
				if (Vector4.Distance(another, another2) < colorSensitivity) {
					colors++;
				}}
				if (colors<2 && myPal[f].a!=0) {
					palList.Add(myPal[f]);
				}
		}
		return palList.ToArray();
	}

	public virtual void SetColorOutput () {
		output="";
		StreamWriter temp = null;
		temp=File.CreateText("ColorMods.txt");
		for (var f=0;f<palette.Length;f++){
			var a = (Color32)palette[f];
			Debug.Log ("Color:"+a);
			// Writes the index and the 0–255 channels separated by periods, e.g. index 2 pure red
			// gives Color(2.255.0.0.255.).
			temp.WriteLine("Modifier 0 0 0 0 0 0 1 1 Color("+f+"."+a.r+"."+a.g+"."+a.b+".255.) ");
		}
		for (var f=0;f<palette.Length;f++){
			temp.WriteLine("Modifier 0 0 0 0 0 0 1 1 Trigger("+f+") ");
		}
		temp.Close();
	}
	
	public virtual void Update () {
		if (generate==true){
		palette = Image.GetPixels();
		palette = RemoveDuplicates(palette);
		Debug.Log(palette.Length);
		SpawnBlock();
		SetColorOutput();
		generate=false;
		}
			
	}
}

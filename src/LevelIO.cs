/*
 * Saves and loads level layouts as plain-text .d4h files, with one line per root object carrying
 * one of twelve tags. WriteLevel and WriteTemp turn the scene into lines. ReadLevel, ReadTemp and
 * ReadTitle read a file and hand each line to SpawnLine, which uses GetSpace and GetSpaceDistance
 * to cut the line into fields and rebuild the object. The prefabs array must follow the slot order
 * that SpawnLine hard-codes. The PlayerPrefs keys "Campaign" and "Level" decide what Start loads.
 * Test and Stop snapshot the scene into Temp.d4h, pause it and reload it.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.UI;

[System.Serializable]
public class LevelIO : MonoBehaviour
{
	/// <summary>
	/// Base name without extension. WriteLevel and ReadLevel add ".d4h" and use the CustomContent
	/// folder, so "Level" maps to CustomContent/Level.d4h.
	/// </summary>
	public string fileName = "Level";
	/// <summary>
	/// Setting this from the inspector loads fileName on the next frame. Update clears it before
	/// loading, so each set loads only once, even if the file fails to read.
	/// </summary>
	public bool toggle = false;
	/// <summary>
	/// SpawnLine picks entries by fixed slot: 0 Block, 1 Piston, 2 Spike, 3 Player, 4 Enemy, 5
	/// RezNode, 6 Door, 7 Button, 8 Text, 9 Jump, 10 MoneyBag. The array therefore needs at least
	/// eleven entries in that order. Modifier lines use no prefab.
	/// </summary>
	public GameObject[] prefabs;
	/// <summary>
	/// Prefab that Stop instantiates and keeps alive across the scene reload. SpawnLine declares a
	/// local with the same name, which hides this field.
	/// </summary>
	public GameObject tempSpawn;
	/// <summary>
	/// Start sets this from the Campaign preference. The read and write paths in this class name
	/// their folders directly.
	/// </summary>
	public string myDir;


	public virtual void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a missing "Campaign" key counts as
		// custom-content mode. Only that mode calls ReadTitle.
		if(PlayerPrefs.GetInt("Campaign") == 0)
		{
			myDir = "CustomContent";
			ReadTitle();
		}
		else
		   {
			// Campaign mode spawns nothing at start.
			myDir = "Campaign";
			
		   }
	}


	/// <summary>
	/// Writes each root object with a known tag to CustomContent/&lt;fileName&gt;.d4h as "Tag x y z
	/// rx ry rz sx sy name ". Fields are separated by single spaces and the line ends with a space,
	/// because SpawnLine finds fields by counting spaces. File.CreateText replaces an existing file
	/// and throws if the CustomContent folder doesn't exist.
	/// </summary>
	public virtual void WriteLevel(){
		// The Windows player joins the path with Path.DirectorySeparatorChar and other platforms
		// use "/". Both give the same relative path under the working directory.
		StreamWriter file= ((Application.platform == RuntimePlatform.WindowsPlayer) ? File.CreateText(((("CustomContent" + Path.DirectorySeparatorChar) + fileName) + ".d4h")) : File.CreateText((("CustomContent/" + fileName) + ".d4h")));
		
		// Only objects with no parent are written; child objects get no line of their own. Floats
		// are turned into text with the current culture, and float.Parse in SpawnLine reads them
		// back with the current culture too.
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");		
		for(var i = 0; i < blocks.Length; i++){
			if(	blocks[i].transform.parent == null){
				// Rotation is stored as euler angles in degrees. Only the x and y of the scale are
				// stored, so a loaded object keeps its prefab's z scale. A name that contains a
				// space would shift the fields when the line is read back.
				file.WriteLine("Block " + blocks[i].transform.position.x + " " + blocks[i].transform.position.y + " " + blocks[i].transform.position.z + " " + blocks[i].transform.rotation.eulerAngles.x + " " + blocks[i].transform.rotation.eulerAngles.y + " " + blocks[i].transform.rotation.eulerAngles.z + " " + blocks[i].transform.localScale.x + " " + blocks[i].transform.localScale.y + " " + blocks[i].transform.name + " ");
			}
			
		}
		// Tags are written in a fixed order, and loading spawns lines in file order, so this order
		// is also the spawn order.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");		
		for(var i = 0; i < players.Length; i++){
			if(	players[i].transform.parent == null){
				file.WriteLine("Player " + players[i].transform.position.x + " " + players[i].transform.position.y + " " + players[i].transform.position.z + " " + players[i].transform.rotation.eulerAngles.x + " " + players[i].transform.rotation.eulerAngles.y + " " + players[i].transform.rotation.eulerAngles.z + " " + players[i].transform.localScale.x + " " + players[i].transform.localScale.y + " " + players[i].transform.name + " ");
			}
		}
		GameObject[] pistons = GameObject.FindGameObjectsWithTag("Piston");		
		for(var i = 0; i < pistons.Length; i++){
			if(	pistons[i].transform.parent == null){
				file.WriteLine("Piston " + pistons[i].transform.position.x + " " + pistons[i].transform.position.y + " " + pistons[i].transform.position.z + " " + pistons[i].transform.rotation.eulerAngles.x + " " + pistons[i].transform.rotation.eulerAngles.y + " " + pistons[i].transform.rotation.eulerAngles.z + " " + pistons[i].transform.localScale.x + " " + pistons[i].transform.localScale.y + " " + pistons[i].transform.name + " ");
			}
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");		
		for(var i = 0; i < enemies.Length; i++){
			if(	enemies[i].transform.parent == null){
				file.WriteLine("Enemy " + enemies[i].transform.position.x + " " + enemies[i].transform.position.y + " " + enemies[i].transform.position.z + " " + enemies[i].transform.rotation.eulerAngles.x + " " + enemies[i].transform.rotation.eulerAngles.y + " " + enemies[i].transform.rotation.eulerAngles.z + " " + enemies[i].transform.localScale.x + " " + enemies[i].transform.localScale.y + " " + enemies[i].transform.name + " ");
			}
		}
		GameObject[] spikes = GameObject.FindGameObjectsWithTag("Spike");		
		for(var i = 0; i < spikes.Length; i++){
			if(	spikes[i].transform.parent == null){
				file.WriteLine("Spike " + spikes[i].transform.position.x + " " + spikes[i].transform.position.y + " " + spikes[i].transform.position.z + " " + spikes[i].transform.rotation.eulerAngles.x + " " + spikes[i].transform.rotation.eulerAngles.y + " " + spikes[i].transform.rotation.eulerAngles.z + " " + spikes[i].transform.localScale.x + " " + spikes[i].transform.localScale.y + " " + spikes[i].transform.name + " ");
			}
		}
		GameObject[] reznodes = GameObject.FindGameObjectsWithTag("RezNode");		
		for(var i = 0; i < reznodes.Length; i++){
			if(	reznodes[i].transform.parent == null){
				file.WriteLine("RezNode " + reznodes[i].transform.position.x + " " + reznodes[i].transform.position.y + " " + reznodes[i].transform.position.z + " " + reznodes[i].transform.rotation.eulerAngles.x + " " + reznodes[i].transform.rotation.eulerAngles.y + " " + reznodes[i].transform.rotation.eulerAngles.z + " " + reznodes[i].transform.localScale.x + " " + reznodes[i].transform.localScale.y + " " + reznodes[i].transform.name + " ");
			}
		}
		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");		
		for(var i = 0; i < doors.Length; i++){
			if(	doors[i].transform.parent == null){
				file.WriteLine("Door " + doors[i].transform.position.x + " " + doors[i].transform.position.y + " " + doors[i].transform.position.z + " " + doors[i].transform.rotation.eulerAngles.x + " " + doors[i].transform.rotation.eulerAngles.y + " " + doors[i].transform.rotation.eulerAngles.z + " " + doors[i].transform.localScale.x + " " + doors[i].transform.localScale.y + " " + doors[i].transform.name + " ");
			}
		}
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");		
		for(var i = 0; i < buttons.Length; i++){
			if(	buttons[i].transform.parent == null){
				file.WriteLine("Button " + buttons[i].transform.position.x + " " + buttons[i].transform.position.y + " " + buttons[i].transform.position.z + " " + buttons[i].transform.rotation.eulerAngles.x + " " + buttons[i].transform.rotation.eulerAngles.y + " " + buttons[i].transform.rotation.eulerAngles.z + " " + buttons[i].transform.localScale.x + " " + buttons[i].transform.localScale.y + " " + buttons[i].transform.name + " ");
			}
		}
		GameObject[] texts = GameObject.FindGameObjectsWithTag("Text");		
		for(var i = 0; i < texts.Length; i++){
			if(	texts[i].transform.parent == null){
				file.WriteLine("Text " + texts[i].transform.position.x + " " + texts[i].transform.position.y + " " + texts[i].transform.position.z + " " + texts[i].transform.rotation.eulerAngles.x + " " + texts[i].transform.rotation.eulerAngles.y + " " + texts[i].transform.rotation.eulerAngles.z + " " + texts[i].transform.localScale.x + " " + texts[i].transform.localScale.y + " " + texts[i].transform.name + " ");
			}
		}
		GameObject[] jumps = GameObject.FindGameObjectsWithTag("Jump");		
		for(var i = 0; i < jumps.Length; i++){
			if(	jumps[i].transform.parent == null){
				file.WriteLine("Jump " + jumps[i].transform.position.x + " " + jumps[i].transform.position.y + " " + jumps[i].transform.position.z + " " + jumps[i].transform.rotation.eulerAngles.x + " " + jumps[i].transform.rotation.eulerAngles.y + " " + jumps[i].transform.rotation.eulerAngles.z + " " + jumps[i].transform.localScale.x + " " + jumps[i].transform.localScale.y + " " + jumps[i].transform.name + " ");
			}
		}
		GameObject[] moneyBags = GameObject.FindGameObjectsWithTag("MoneyBag");		
		for(var i = 0; i < moneyBags.Length; i++){
			if(	moneyBags[i].transform.parent == null){
				file.WriteLine("MoneyBag " + moneyBags[i].transform.position.x + " " + moneyBags[i].transform.position.y + " " + moneyBags[i].transform.position.z + " " + moneyBags[i].transform.rotation.eulerAngles.x + " " + moneyBags[i].transform.rotation.eulerAngles.y + " " + moneyBags[i].transform.rotation.eulerAngles.z + " " + moneyBags[i].transform.localScale.x + " " + moneyBags[i].transform.localScale.y + " " + moneyBags[i].transform.name + " ");
			}
		}
		// Modifier objects are written like the others. SpawnLine rebuilds them as empty objects
		// rather than from a prefab.
		GameObject[] modifiers = GameObject.FindGameObjectsWithTag("Modifier");		
		for(var i = 0; i < modifiers.Length; i++){
			if(	modifiers[i].transform.parent == null){
				file.WriteLine("Modifier " + modifiers[i].transform.position.x + " " + modifiers[i].transform.position.y + " " + modifiers[i].transform.position.z + " " + modifiers[i].transform.rotation.eulerAngles.x + " " + modifiers[i].transform.rotation.eulerAngles.y + " " + modifiers[i].transform.rotation.eulerAngles.z + " " + modifiers[i].transform.localScale.x + " " + modifiers[i].transform.localScale.y + " " + modifiers[i].transform.name + " ");
			}
		}
		// Close flushes the buffered lines to disk. If an earlier line throws, this is never
		// reached.
		file.Close();
	}
	
	
	public virtual void Update(){
		if(toggle == true)
		{
			toggle = false;
			ReadLevel();
		}
	}
	
	
	/// <summary>
	/// Reloads the current scene by index with the legacy Application.LoadLevel. Spawned objects
	/// are discarded unless they were marked DontDestroyOnLoad.
	/// </summary>
	public virtual void Clear(){
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void Exit(){
		// Time.timeScale is global and survives scene loads, so it is reset to 1 here in case Stop
		// left it at 0.
		Time.timeScale = 1;
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Saves the current layout to Temp.d4h before time resumes, so the snapshot holds the
	/// positions from before play starts. Test is the counterpart of Stop.
	/// </summary>
	public virtual void Test()
	{
		WriteTemp();
		Time.timeScale = 1;
	}
	
	public virtual void Stop()
	{
		// Because timeScale carries over, the reloaded scene starts paused.
		Time.timeScale = 0;
		GameObject tempRef;
		tempRef = (GameObject)Instantiate(tempSpawn, transform.position, Quaternion.identity);
		// This must run before Clear; otherwise the reload destroys the new object.
		DontDestroyOnLoad(tempRef);
		Clear();
	}
	
	/// <summary>
	/// Spawns each line of CustomContent/Temp.d4h, the snapshot that WriteTemp makes. If the file
	/// is missing, nothing happens. Existing objects are not removed first, so the spawned ones are
	/// added to whatever the scene already holds.
	/// </summary>
	public virtual void ReadTemp(){
		string[] array;

		if(Application.platform == RuntimePlatform.WindowsPlayer){
			if(File.Exists("CustomContent" + Path.DirectorySeparatorChar + "Temp.d4h")){
				array = File.ReadAllLines("CustomContent" + Path.DirectorySeparatorChar + "Temp.d4h");
				
				for(int i = 0; i < array.Length; ++i)
				{
					SpawnLine(array[i]);
				}
			}else{
				return;	
			}
		}else if(File.Exists("CustomContent/Temp.d4h")){
			array = File.ReadAllLines("CustomContent/Temp.d4h");

			for(int i = 0; i < array.Length; ++i)
			{
				SpawnLine(array[i]);
			}
		}
	}
	
	/// <summary>
	/// Same line format and tag order as WriteLevel, but always to Temp.d4h. WriteLevel with
	/// fileName "Temp" writes to this same file.
	/// </summary>
	public virtual void WriteTemp(){
		StreamWriter file = Application.platform == RuntimePlatform.WindowsPlayer ? File.CreateText((("CustomContent" + Path.DirectorySeparatorChar) + "Temp.d4h")) : 
			File.CreateText((("CustomContent/") + "Temp.d4h"));

		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");   
		for(var i = 0; i < blocks.Length; i++){
			if( blocks[i].transform.parent == null){
				file.WriteLine("Block " + blocks[i].transform.position.x + " " + blocks[i].transform.position.y + " " + blocks[i].transform.position.z + " " + blocks[i].transform.rotation.eulerAngles.x + " " + blocks[i].transform.rotation.eulerAngles.y + " " + blocks[i].transform.rotation.eulerAngles.z + " " + blocks[i].transform.localScale.x + " " + blocks[i].transform.localScale.y + " " + blocks[i].transform.name + " ");
			}
			
		}
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");     
		for(var i = 0; i < players.Length; i++){
			if( players[i].transform.parent == null){
				file.WriteLine("Player " + players[i].transform.position.x + " " + players[i].transform.position.y + " " + players[i].transform.position.z + " " + players[i].transform.rotation.eulerAngles.x + " " + players[i].transform.rotation.eulerAngles.y + " " + players[i].transform.rotation.eulerAngles.z + " " + players[i].transform.localScale.x + " " + players[i].transform.localScale.y + " " + players[i].transform.name + " ");
			}
		}
		GameObject[] pistons = GameObject.FindGameObjectsWithTag("Piston");     
		for(var i = 0; i < pistons.Length; i++){
			if( pistons[i].transform.parent == null){
				file.WriteLine("Piston " + pistons[i].transform.position.x + " " + pistons[i].transform.position.y + " " + pistons[i].transform.position.z + " " + pistons[i].transform.rotation.eulerAngles.x + " " + pistons[i].transform.rotation.eulerAngles.y + " " + pistons[i].transform.rotation.eulerAngles.z + " " + pistons[i].transform.localScale.x + " " + pistons[i].transform.localScale.y + " " + pistons[i].transform.name + " ");
			}
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");	
		for(var i = 0; i < enemies.Length; i++){
			if( enemies[i].transform.parent == null){
				file.WriteLine("Enemy " + enemies[i].transform.position.x + " " + enemies[i].transform.position.y + " " + enemies[i].transform.position.z + " " + enemies[i].transform.rotation.eulerAngles.x + " " + enemies[i].transform.rotation.eulerAngles.y + " " + enemies[i].transform.rotation.eulerAngles.z + " " + enemies[i].transform.localScale.x + " " + enemies[i].transform.localScale.y + " " + enemies[i].transform.name + " ");
			}
		}
		GameObject[] spikes = GameObject.FindGameObjectsWithTag("Spike");	
		for(var i = 0; i < spikes.Length; i++){
			if( spikes[i].transform.parent == null){
				file.WriteLine("Spike " + spikes[i].transform.position.x + " " + spikes[i].transform.position.y + " " + spikes[i].transform.position.z + " " + spikes[i].transform.rotation.eulerAngles.x + " " + spikes[i].transform.rotation.eulerAngles.y + " " + spikes[i].transform.rotation.eulerAngles.z + " " + spikes[i].transform.localScale.x + " " + spikes[i].transform.localScale.y + " " + spikes[i].transform.name + " ");
			}
		}
		GameObject[] reznodes = GameObject.FindGameObjectsWithTag("RezNode");	
		for(var i = 0; i < reznodes.Length; i++){
			if( reznodes[i].transform.parent == null){
				file.WriteLine("RezNode " + reznodes[i].transform.position.x + " " + reznodes[i].transform.position.y + " " + reznodes[i].transform.position.z + " " + reznodes[i].transform.rotation.eulerAngles.x + " " + reznodes[i].transform.rotation.eulerAngles.y + " " + reznodes[i].transform.rotation.eulerAngles.z + " " + reznodes[i].transform.localScale.x + " " + reznodes[i].transform.localScale.y + " " + reznodes[i].transform.name + " ");
			}
		}
		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");	
		for(var i = 0; i < doors.Length; i++){
			if( doors[i].transform.parent == null){
				file.WriteLine("Door " + doors[i].transform.position.x + " " + doors[i].transform.position.y + " " + doors[i].transform.position.z + " " + doors[i].transform.rotation.eulerAngles.x + " " + doors[i].transform.rotation.eulerAngles.y + " " + doors[i].transform.rotation.eulerAngles.z + " " + doors[i].transform.localScale.x + " " + doors[i].transform.localScale.y + " " + doors[i].transform.name + " ");
			}
		}
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");	
		for(var i = 0; i < buttons.Length; i++){
			if( buttons[i].transform.parent == null){
				file.WriteLine("Button " + buttons[i].transform.position.x + " " + buttons[i].transform.position.y + " " + buttons[i].transform.position.z + " " + buttons[i].transform.rotation.eulerAngles.x + " " + buttons[i].transform.rotation.eulerAngles.y + " " + buttons[i].transform.rotation.eulerAngles.z + " " + buttons[i].transform.localScale.x + " " + buttons[i].transform.localScale.y + " " + buttons[i].transform.name + " ");
			}
		}
		GameObject[] texts = GameObject.FindGameObjectsWithTag("Text");	
		for(var i = 0; i < texts.Length; i++){
			if( texts[i].transform.parent == null){
				file.WriteLine("Text " + texts[i].transform.position.x + " " + texts[i].transform.position.y + " " + texts[i].transform.position.z + " " + texts[i].transform.rotation.eulerAngles.x + " " + texts[i].transform.rotation.eulerAngles.y + " " + texts[i].transform.rotation.eulerAngles.z + " " + texts[i].transform.localScale.x + " " + texts[i].transform.localScale.y + " " + texts[i].transform.name + " ");
			}
		}
		GameObject[] jumps = GameObject.FindGameObjectsWithTag("Jump");	
		for(var i = 0; i < jumps.Length; i++){
			if( jumps[i].transform.parent == null){
				file.WriteLine("Jump " + jumps[i].transform.position.x + " " + jumps[i].transform.position.y + " " + jumps[i].transform.position.z + " " + jumps[i].transform.rotation.eulerAngles.x + " " + jumps[i].transform.rotation.eulerAngles.y + " " + jumps[i].transform.rotation.eulerAngles.z + " " + jumps[i].transform.localScale.x + " " + jumps[i].transform.localScale.y + " " + jumps[i].transform.name + " ");
			}
		}
		GameObject[] moneyBags = GameObject.FindGameObjectsWithTag("MoneyBag");	
		for(var i = 0; i < moneyBags.Length; i++){
			if( moneyBags[i].transform.parent == null){
				file.WriteLine("MoneyBag " + moneyBags[i].transform.position.x + " " + moneyBags[i].transform.position.y + " " + moneyBags[i].transform.position.z + " " + moneyBags[i].transform.rotation.eulerAngles.x + " " + moneyBags[i].transform.rotation.eulerAngles.y + " " + moneyBags[i].transform.rotation.eulerAngles.z + " " + moneyBags[i].transform.localScale.x + " " + moneyBags[i].transform.localScale.y + " " + moneyBags[i].transform.name + " ");
			}
		}
		GameObject[] modifiers = GameObject.FindGameObjectsWithTag("Modifier");	
		for(var i = 0; i < modifiers.Length; i++){
			if( modifiers[i].transform.parent == null){
				file.WriteLine("Modifier " + modifiers[i].transform.position.x + " " + modifiers[i].transform.position.y + " " + modifiers[i].transform.position.z + " " + modifiers[i].transform.rotation.eulerAngles.x + " " + modifiers[i].transform.rotation.eulerAngles.y + " " + modifiers[i].transform.rotation.eulerAngles.z + " " + modifiers[i].transform.localScale.x + " " + modifiers[i].transform.localScale.y + " " + modifiers[i].transform.name + " ");
			}
		}
		file.Close();
	}
	
	
	/// <summary>
	/// Loads the file named by the "Level" preference from the Campaign folder. levelstr is used as
	/// the whole file name, and no extension is added. The string "null" is the marker for "nothing
	/// pending".
	/// </summary>
	public virtual void ReadTitle(){
		if(PlayerPrefs.GetString("Level") != "null"){

			var levelstr = PlayerPrefs.GetString("Level");
			string[] array ;
			
			if(Application.platform == RuntimePlatform.WindowsPlayer){

				if(File.Exists("Campaign" + Path.DirectorySeparatorChar + levelstr)){
					// The key is reset and saved before any line is spawned, so each stored name
					// loads only once, even if a line later throws. If the file is missing, the
					// key is left unchanged.
					PlayerPrefs.SetString("Level", "null");
					PlayerPrefs.Save();
					array = File.ReadAllLines("Campaign" + Path.DirectorySeparatorChar + levelstr);
					
					for(int i = 0; i < array.Length; ++i)
					{
						SpawnLine(array[i]);
					}
				}else{
					return;	
				}
			}else if(File.Exists("Campaign/" + levelstr)){
				PlayerPrefs.SetString("Level", "null");
				PlayerPrefs.Save();
				array = File.ReadAllLines("Campaign/" + levelstr);
				for(int i = 0; i < array.Length; ++i)
				{
					SpawnLine(array[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Update calls this when toggle is set. It spawns on top of the current objects without
	/// clearing them.
	/// </summary>
	public virtual void ReadLevel(){
		string[] array;
		
		if(Application.platform == RuntimePlatform.WindowsPlayer){
			if(File.Exists(("CustomContent" + Path.DirectorySeparatorChar) + fileName + ".d4h")){

				array = File.ReadAllLines(("CustomContent" + Path.DirectorySeparatorChar) + fileName + ".d4h");
                
                for(int i = 0; i < array.Length; ++i)
				{
					SpawnLine(array[i]);
				}
			}else{
				return;	
			}
		}else if(File.Exists(("CustomContent/" + fileName) + ".d4h")){
				
				array = File.ReadAllLines("CustomContent/" + fileName + ".d4h");
				
				for(int i = 0; i < array.Length; ++i)
				{
					SpawnLine(array[i]);
				}
		}
	}
	
	/// <summary>
	/// Picks a prefab from the tag at the start of the line and instantiates it at this object's
	/// position. It then overwrites position, rotation, x/y scale and name from the fields. A line
	/// shorter than four characters, such as a blank line, makes Substring throw. An unknown tag
	/// leaves tempSpawn null, so the first transform access throws. Either exception ends the
	/// caller's read loop, and objects from earlier lines stay spawned.
	/// </summary>
	public virtual void SpawnLine(string linepls){
        // This local hides the tempSpawn field, so the field that Stop uses is never changed here.
        GameObject tempSpawn = null;
        // Each check compares exactly as many characters as its tag has. A tag is only tested once
        // the earlier, shorter checks have failed.
        if (linepls.Substring(0, 4) == "Door")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[6], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 4) == "Text")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[8], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 5) == "Block")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[0], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 5) == "Enemy")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[4], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 5) == "Spike")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[2], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 6) == "Button")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[7], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 6) == "Player")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[3], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 6) == "Piston")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[1], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 7) == "RezNode")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[5], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 4) == "Jump")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[9], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 8) == "MoneyBag")
        {
            tempSpawn = ((GameObject)GameObject.Instantiate(prefabs[10], transform.position, Quaternion.identity));
        }
        else if (linepls.Substring(0, 8) == "Modifier")
        {
            // A Modifier line gets an empty GameObject. The Modifier component is added only
            // later, and only if the line carries a name field.
            tempSpawn = new GameObject();
            tempSpawn.transform.position = transform.position;
        }

        // Transform.position returns a Vector3 copy, so each axis is set by read, modify, write
        // back. Worked example with "Block 1 2 3 0 90 0 1 1 Cube ": GetSpace(0)=6 and
        // GetSpace(1)=8, so Substring(6,2) is "1 ". float.Parse accepts trailing whitespace by
        // default, so this gives 1.
        Vector3 position = tempSpawn.transform.position;
        position.x = float.Parse(linepls.Substring(GetSpace(linepls, 0), GetSpaceDistance(linepls, 0, 1)));
        tempSpawn.transform.position = position;
        position = tempSpawn.transform.position;
        position.y = float.Parse(linepls.Substring(GetSpace(linepls, 1), GetSpaceDistance(linepls, 1, 2)));
        tempSpawn.transform.position = position;
        position = tempSpawn.transform.position;
        position.z = float.Parse(linepls.Substring(GetSpace(linepls, 2), GetSpaceDistance(linepls, 2, 3)));
        tempSpawn.transform.position = position;

        // Euler angles are applied one axis at a time. Each step reads the current rotation back
        // before replacing its axis.
        Quaternion rotation = tempSpawn.transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.x = float.Parse(linepls.Substring(GetSpace(linepls, 3), GetSpaceDistance(linepls, 3, 4)));
        rotation.eulerAngles = euler;
        tempSpawn.transform.rotation = rotation;
        rotation = tempSpawn.transform.rotation;
        euler = rotation.eulerAngles;
        euler.y = float.Parse(linepls.Substring(GetSpace(linepls, 4), GetSpaceDistance(linepls, 4, 5)));
        rotation.eulerAngles = euler;
        tempSpawn.transform.rotation = rotation;
        rotation = tempSpawn.transform.rotation;
        euler = rotation.eulerAngles;
        euler.z = float.Parse(linepls.Substring(GetSpace(linepls, 5), GetSpaceDistance(linepls, 5, 6)));
        rotation.eulerAngles = euler;
        tempSpawn.transform.rotation = rotation;

        // Only x and y are read from the line; z keeps the prefab's value.
        Vector3 scale = tempSpawn.transform.localScale;
        scale.x = float.Parse(linepls.Substring(GetSpace(linepls, 6), GetSpaceDistance(linepls, 6, 7)));
        tempSpawn.transform.localScale = scale;
        scale = tempSpawn.transform.localScale;
        scale.y = float.Parse(linepls.Substring(GetSpace(linepls, 7), GetSpaceDistance(linepls, 7, 8)));
        tempSpawn.transform.localScale = scale;

        // The name field needs its trailing space, which is the tenth space: the example line has
        // spaces at 5, 7, 9, 11, 13, 16, 18, 20, 22 and 27. Without it, the object keeps the name
        // that Instantiate gave it, and a Modifier line stays an empty object without a Modifier
        // component.
        if (GetSpaceCount(linepls) > 9)
        {
            // GetSpace(8)=23 and GetSpace(9)=28 give a distance of 5, and subtracting 1 drops the
            // trailing space, so Substring(23,4) yields "Cube".
            tempSpawn.name = linepls.Substring(GetSpace(linepls, 8), GetSpaceDistance(linepls, 8, 9) - 1);
            if (linepls.Substring(0, 8) == "Modifier")
            {
                tempSpawn.AddComponent(typeof(Modifier));
            }
        }
    }

	/// <summary>
	/// Counts every space in the line; the example line above gives 10.
	/// </summary>
	public virtual int GetSpaceCount(string plsline){
		int spaceCount = 0;
		for(int j = 0; j < plsline.Length; j++){
			if(plsline.Substring(j, 1) == " "){
				spaceCount++;
			}
		}
		return spaceCount;
	}
	
	/// <summary>
	/// Returns the position just after the space numbered index, counting from zero, which is where
	/// field index+1 after the tag begins. If the line has fewer spaces, it returns 0, the start of
	/// the line.
	/// </summary>
	public virtual int GetSpace(string plsline, int index){
		int curSpace = 0;
		for(int j = 0; j < plsline.Length; j++){
			if(plsline.Substring(j, 1) == " "){
				if(curSpace != index){
					curSpace++;	
				}else{
					return j + 1;
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Start of the next field minus start of this one, which is the field's length plus its
	/// trailing space. For example, "90 " gives 3. If the space for index2 is missing, GetSpace
	/// returns 0, the result is negative and Substring throws.
	/// </summary>
	public virtual int GetSpaceDistance(string plsline, int index, int index2){
		int index1source;
		int index2source;
		index1source = GetSpace(plsline, index);
		index2source = GetSpace(plsline, index2);
		return index2source - index1source;
	}
}

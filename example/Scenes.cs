using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs, built in code where Unity would load its scene files, and wired as the
/// scripts' fields require. Sprites and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>In build order: the scripts load 0, 1 (the menu), 6 (the editor) and 7 (the level player)
	/// by index.</summary>
	public static readonly string[] names = { "Warning", "main", "Titlescreen", "1-1", "GameJam", "Empty", "LevelEditor", "LevelPlayer" };

	/// <summary>LevelIO's slots 0-10: Block, Piston, Spike, Player, Enemy, RezNode, Door, Button, Text, Jump,
	/// MoneyBag.</summary>
	static GameObject[] prefabs;
	static GameObject spawnTemp, levelButton;

	public static void Reset() { prefabs = null; }

	public static void Build(int index)
	{
		System.Console.WriteLine("Loaded scene " + index + " " + names[index]);
		if (prefabs == null) MakePrefabs();
		if (index == 0) Warning();
		else if (index == 1) Menu();
		else if (index == 2) Titlescreen();
		else if (index == 3) FirstLevel();
		else if (index == 4) GameJam();
		else if (index == 6) Editor();
		else if (index == 7) LevelPlayer();
	}

	static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		var o = new GameObject(name) { tag = tag, active = active };
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static Text Label(GameObject o, string text)
	{
		var label = o.AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>A scene object made from a prefab keeps the prefab's name.</summary>
	static GameObject Place(int slot, float x, float y)
	{
		var o = (GameObject)Object.Instantiate(prefabs[slot], new Vector3(x, y, 0), Quaternion.identity);
		o.name = prefabs[slot].name;
		return o;
	}

	static GameObject Prefab(string name, string tag, bool trigger)
	{
		var o = new GameObject(name) { tag = tag, isPrefab = true };
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return o;
	}

	static GameObject Character(string name, string tag)
	{
		var o = Prefab(name, tag, false);
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<AudioSource>();
		return o;
	}

	static void MakePrefabs()
	{
		var piston = Prefab("Piston", "Piston", false);
		piston.AddComponent<AudioSource>();
		var push = piston.AddComponent<Piston>();
		push.pistonSprites = Sprites("Piston", 2);
		push.pistonClip = Clip("Piston");
		var spike = Prefab("Spike", "Spike", true);
		spike.AddComponent<AudioSource>();
		spike.AddComponent<Spikes>().sliceSound = Clip("Slice");
		var player = Character("PlayerCharacter", "Player");
		var control = player.AddComponent<Player>();
		control.walkingSprites = Sprites("PlayerWalk", 2);
		control.jumpSprite = new Sprite { name = "PlayerJump" };
		control.aliveSprite = new Sprite { name = "PlayerAlive" };
		control.deadSprite = new Sprite { name = "PlayerDead" };
		control.deadClip = Clip("PlayerDead");
		var enemy = Character("DumbEnemy", "Enemy");
		var human = enemy.AddComponent<Human>();
		human.walkingSprites = Sprites("EnemyWalk", 2);
		human.jumpSprite = new Sprite { name = "EnemyJump" };
		human.aliveSprite = new Sprite { name = "EnemyAlive" };
		human.deadClip = Clip("EnemyDead");
		// At the default of 5 an enemy would pass through a block in one physics step here. Without
		// random directions an enemy never turns, and walks into a wall for good.
		human.moveForce = 0.1f;
		human.randomDirectionBool = true;
		var rez = Prefab("RezNode", "RezNode", true);
		rez.AddComponent<RezNode>();
		var button = Prefab("Button", "Button", true);
		button.AddComponent<NewButton>().sprites = Sprites("Button", 2);
		var text = new GameObject("Text") { tag = "Text", isPrefab = true };
		text.AddComponent<TextMesh>();
		text.AddComponent<levelText>();
		var jump = Prefab("Jump", "Jump", true);
		jump.AddComponent<Jump>();
		var bag = Prefab("MoneyBag", "MoneyBag", true);
		bag.AddComponent<MoneyBag>();
		prefabs = new[] { Prefab("Block", "Block", false), piston, spike, player, enemy, rez, Prefab("Door", "Door", false), button, text, jump, bag };

		spawnTemp = new GameObject("SpawnTemp") { isPrefab = true };
		spawnTemp.AddComponent<SpawnTemp>();
		levelButton = new GameObject("LevelButton") { isPrefab = true };
		levelButton.AddComponent<ContentButton>().tempSpawn = spawnTemp;
		Label(Make("Label", 0, 0, levelButton.transform), "");
		var upload = Make("Upload", 0, 0, levelButton.transform);
		upload.AddComponent<UploadToWorkshop>();
		Label(Make("UploadLabel", 0, 0, upload.transform), "Upload");
	}

	static void Warning()
	{
		var warning = Make("Warning");
		Label(warning, "This game has flashing lights. Press E to turn them off, space to go on.");
		warning.AddComponent<DisableFlash>();
	}

	static void Menu()
	{
		// The splash starts before the menu, so it shows a message even when the menu turns its effect off.
		var titleCanvas = Make("TitleCanvas");
		var splash = Make("Splash", 0, 0, titleCanvas.transform);
		var message = splash.AddComponent<RandomMessage>();
		message.myText = Label(splash, "");
		var title = Make("Menu").AddComponent<NewTitleScreen>();
		title.titleCanvas = titleCanvas;
		title.flashScript = message;
		title.playCanvas = Make("PlayCanvas", active: false);
		title.contentCanvas = Make("ContentCanvas", active: false);
		title.contentBack = Make("ContentBack", active: false);
		title.editorScene = names[6];
		title.campaignScene = names[7];
		title.gameJamScene = names[4];
		var motd = Make("MOTD", 0, 0, titleCanvas.transform);
		Label(motd, "");
		var daily = motd.AddComponent<MOTD>();
		// MOTD_LINK points the message of the day at a server of this machine.
		string link = System.Environment.GetEnvironmentVariable("MOTD_LINK");
		if (link != null) daily.link = link;
		Make("LevelList", 0, 0, title.contentCanvas.transform).AddComponent<LevelList>().myButton = levelButton;

		var update = Make("UpdatePanel").AddComponent<DisablePanel>();
		update.myPanel = Make("Panel", 0, 0, update.transform, active: false);
		update.myInput = Make("ItemID", 0, 0, update.myPanel.transform).AddComponent<InputField>();
		var steam = Make("SteamManager");
		steam.AddComponent<SteamWorkshop>();
		steam.AddComponent<SteamRemoteStorageTest>();

		var secret = Make("EditorSecret").AddComponent<EditorSecret>();
		secret.keyName = "f12";
		secret.sceneName = names[6];
		secret.musicSource = secret.gameObject.AddComponent<AudioSource>();
		Make("DateSurprise").AddComponent<IfDateEnable>().myObject = Make("Surprise", active: false);
		var swap = Make("ButtonSwap").AddComponent<ButtonSwap>();
		swap.buttonArray = new[] { Make("SwapButtonA"), Make("SwapButtonB") };
		swap.buttonArray[1].AddComponent<IfPrefDisable>().mypref = "SwapButtonB";
	}

	static void Titlescreen()
	{
		var title = Make("Titlescreen").AddComponent<Titlescreen>();
		title.fade = Make("Fade", active: false);
		title.fade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		title.fade.AddComponent<Fade>();
		title.plotTest = Make("Plot", active: false);
	}

	static void GameJam()
	{
		var screen = Make("PressAnyKey");
		Label(screen, "Press any key");
		var load = screen.AddComponent<AnyKeyLoad>();
		load.scenetoload = names[1];
		load.toggleAnimation = true;
	}

	static LocalizationManager Localization()
	{
		// Away from the level, so an eraser placed near the origin leaves it alone.
		return Make("Localization", 0, -100, null, "Localization Manager").AddComponent<LocalizationManager>();
	}

	static GameObject CameraAndMusic(GameObject target)
	{
		var o = Make("Main Camera", 0, 0);
		o.AddComponent<UnityEngine.Camera>();
		var follow = o.AddComponent<Camera>();
		follow.target = target;
		follow.offset = new Vector3(0, 0, -10);
		var music = Make("MusicManager", 0, -100, null, "Music Manager");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();
		return o;
	}

	static LevelIO LevelIO()
	{
		var level = Make("LevelIO").AddComponent<LevelIO>();
		level.prefabs = prefabs;
		level.tempSpawn = spawnTemp;
		return level;
	}

	/// <summary>What the level player and 1-1 share: Game with its texts, the camera and music, a kill
	/// zone under the level and a parallax background.</summary>
	static Game Play(GameObject cameraTarget)
	{
		var game = Make("Game").AddComponent<Game>();
		game.gameObject.AddComponent<AudioSource>();
		game.winClip = Clip("Win");
		game.winBellClip = Clip("WinBell");
		game.loseClip = Clip("Lose");
		game.campaignLevels = Directory.GetFiles("Campaign").Select(Path.GetFileName).OrderBy(n => n).ToArray();
		game.timerObj = Make("Timer", active: false);
		Label(game.timerObj, "");
		game.moneyObj = Make("Money", active: false);
		Label(game.moneyObj, "");
		game.myText = Label(Make("Message", active: false), "");
		game.localizationManager = Localization();
		var killZone = Make("KillZone", 0, -10);
		killZone.transform.localScale = new Vector3(500, 2, 1);
		killZone.AddComponent<BoxCollider2D>().isTrigger = true;
		killZone.AddComponent<Trigger>();
		var background = Make("Background").AddComponent<parallax>();
		background.maincam = CameraAndMusic(cameraTarget);
		background.speedX = background.speedY = 0.5f;
		return game;
	}

	/// <summary>Build index 7: plays a custom level or, in the campaign, the levels of Campaign/.</summary>
	static void LevelPlayer()
	{
		var level = LevelIO();
		var game = Play(level.gameObject);
		game.mySpawnTemp = Make("SpawnTemp");
		game.mySpawnTemp.AddComponent<SpawnTemp>();
	}

	/// <summary>A hand-placed level for what only a scene wires: a gate button and its door, a piston that
	/// is itself a physics object, a rotator and a physics crate.</summary>
	static void FirstLevel()
	{
		for (int x = -6; x <= 12; x++) Place(0, x, 0);
		var player = Place(3, 0, 1);
		Place(4, 9, 1);
		Place(0, 12, 1);
		var gate = Make("GateButton", 3, 0.6f);
		gate.transform.localScale = new Vector3(1, 0.2f, 1);
		gate.AddComponent<BoxCollider2D>().isTrigger = true;
		gate.AddComponent<GateButton>().door = Place(6, 6, 1);
		var piston = Place(1, 4.5f, 1);
		piston.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
		piston.AddComponent<Rigidbody2D>().gravityScale = 0;
		Place(0, 0, 4).AddComponent<Rotator>();
		var crate = Make("Crate", -3, 8, null, "PhysicsObject");
		crate.AddComponent<SpriteRenderer>();
		crate.AddComponent<BoxCollider2D>();
		crate.AddComponent<Rigidbody2D>();
		crate.AddComponent<PhysicsObject>();
		Play(player);
	}

	static void Editor()
	{
		var editor = Make("LevelEditor", 0, 0, null, "Editor").AddComponent<LevelEditor>();
		// At the default of 0.05 the cursor would cross a block in a thousand frames; this is a quarter a frame.
		editor.baseMovement = 12.5f;
		var previews = new List<GameObject>();
		for (int slot = 0; slot < prefabs.Length; slot++)
		{
			var preview = Place(slot, 0, 0);
			preview.transform.parent = editor.transform;
			preview.active = previews.Count == 0;
			previews.Add(preview);
		}
		var eraser = Make("Eraser", 0, 0, editor.transform, "Deletor", false);
		eraser.AddComponent<SpriteRenderer>();
		eraser.AddComponent<Deletor>();
		previews.Add(eraser);
		editor.myObjs = previews.ToArray();
		editor.infoUI = new[] { Make("PositionInfo"), Make("RotationInfo"), Make("ScaleInfo") };
		foreach (var info in editor.infoUI) Label(info, "");
		editor.localizationManager = Localization();

		var menus = Make("EditorMenus").AddComponent<EditorMenus>();
		menus.menuObject = editor.textMenu = Make("TextMenu", 0, 0, menus.transform, active: false);
		menus.nameMenuObj = editor.nameTextPanel = Make("NamePanel", 0, 0, menus.transform, active: false);
		menus.levelScript = editor;
		var level = LevelIO();
		var file = Make("FileName");
		editor.nameTest = Label(file, "");
		file.AddComponent<FileNameText>().myTarget = level.gameObject;
		CameraAndMusic(editor.gameObject);

		var hint = Make("EditorHint").AddComponent<NewbiieEditorDetect>();
		hint.targetCanvas = Make("HintCanvas", active: false);
		hint.myURL = "https://example.com/level-editor-guide";
		var image = new Texture2D(3, 2);
		image.SetPixel(0, 0, new Color(1, 0, 0, 1));
		image.SetPixel(1, 0, new Color(1, 0, 0, 1));
		image.SetPixel(2, 0, new Color(0, 0, 1, 1));
		image.SetPixel(1, 1, new Color(0, 0, 1, 1));
		var generator = Make("ColorBlockGen").AddComponent<ColorBlockGen>();
		generator.Image = image;
		generator.block = prefabs[0];
	}
}

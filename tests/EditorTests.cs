/*
 * Drives the level editor through host input lines and checks what it produces: cursor steps,
 * rotation and scale of placed copies, the text and name menus, saving and reading .d4h files,
 * test runs, the eraser, the camera, pixel-art import, modifier lines, the hint and label text.
 * Most tests open the editor from the menu with Editor() and choose what to place with SwitchTo,
 * whose count is how many Switch_Object presses are added to the current choice. The modifier and
 * label tests instead open a written level through Level with edit set.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : HostTest
{
	[Fact]
	public void CursorMovesRotatesScalesAndPlacesCopiesWhilePaused()
	{
		Editor();
		Frames(8, "Horizontal=1");
		// Sprinted and plain steps come both before and after slow movement is toggled. The exact
		// x asserted below depends on every one of these steps.
		Do("Sprint Horizontal=1", "click LevelEditor ToggleSlowMovement", "Horizontal=1", "Sprint Horizontal=1");
		Assert.Equal(2.3125f, At("LevelEditor").x);
		// Snapping the cursor here is what makes the copy placed below land exactly on x 2.
		Do("click LevelEditor CastPosToInt");
		SwitchTo(1);
		// These presses, with and without Sprint and with empty lines between them, add up to the
		// 32 degree z rotation checked on the copy.
		Do("Rotate_Object", "Rotate_Object", "", "Sprint Rotate_Object", "");
		Frames(4, "Scale Vertical=1");
		Do("Jump");
		// Jump places a copy named Piston(Clone), while the shown Piston keeps its own name.
		var copy = Live("Piston(Clone)").transform;
		Assert.Equal(new Vector3(2, 0, 0), copy.position);
		Assert.Equal(32, copy.rotation.eulerAngles.z, 3);
		Assert.Equal(2, copy.localScale.y, 3);
		// Each info text must match exactly; the scale line shows only two components.
		Assert.Equal(new[] { "XYZ: 2 0 0", "Rotation: 0 0 32", "Scale: 1 2" }, Get<LevelEditor>("LevelEditor").infoUI.Select(i => i.GetComponent<Text>().text));
		Do("Sprint Scale Rotate_Object", "");
		// The Sprint, Scale and Rotate_Object press resets the shown Piston's rotation to 0.
		Assert.Equal(0, Live("Piston").transform.rotation.eulerAngles.z);
		// Once Test has started the level, a Horizontal press no longer moves the cursor from x 2.
		Do("click LevelIO Test", "Horizontal=1");
		Assert.Equal(2, At("LevelEditor").x);
	}

	[Fact]
	public void PlacedTextAndObjectsAreNamedFromTheMenus()
	{
		Editor();
		var editor = Get<LevelEditor>("LevelEditor");
		// Eight presses reach Text, and placing it opens the text menu.
		SwitchTo(8);
		Do("Jump");
		Assert.True(Live("TextMenu") && !editor.allowInput);
		// The Horizontal press comes while the menu holds input, so the cursor stays at x 0. The
		// typed text "my sign" names the object my_sign, with the space turned into an underscore.
		Do("Horizontal=1", "click EditorMenus setMyText my sign", "click EditorMenus markMostRecentText");
		Assert.Equal("my sign", Get<TextMesh>("my_sign").text);
		Assert.Equal(0, At("LevelEditor").x);
		Do("click EditorMenus closeTextMenu");
		Assert.True(editor.allowInput && !Live("TextMenu"));
		// Resetting the most recent text gives it back the default name Text(Clone).
		Do("Jump", "click EditorMenus resetMostRecentText", "click EditorMenus closeTextMenu");
		Assert.True(Live("Text(Clone)"));
		// Eight earlier presses plus these four make twelve, which wraps the choice back to Block,
		// as the tag checked below shows.
		SwitchTo(4);
		// With name setting on, placing an object also opens NamePanel and blocks editor input.
		Do("click LevelEditor SetNameObject true", "Jump");
		Assert.True(Live("NamedObject") && Live("NamePanel") && !editor.allowInput);
		Do("click EditorMenus setMyText gate 1", "click EditorMenus SetRecentObjectName", "click EditorMenus closeNameMenu");
		Assert.Equal("Block", Live("gate_1").tag);
		Do("Jump", "click EditorMenus resetMostRecentObject", "click EditorMenus closeNameMenu");
		Assert.True(Live("Block(Clone)"));
		// Four more presses, sixteen in all, reach the enemy; after its name is reset it is found
		// as DumbEnemy(Clone).
		SwitchTo(4);
		Do("Jump", "click EditorMenus resetMostRecentObject");
		Assert.Equal("Enemy", Live(E).tag);
	}

	[Fact]
	public void SaveWritesTheNamedFileAndLoadSpawnsItAgain()
	{
		Editor();
		Do("Jump", "set FileName Text.text Saved", "click FileName UpdateText", "click LevelIO WriteLevel");
		// The saved line equals HostTest.Line("Block", 0, 0) without its newline: tag, x, y, three
		// zeros, rotation 0, scale 1 1, then the name.
		Assert.Equal(new[] { "Block 0 0 0 0 0 0 1 1 Block(Clone) " }, File.ReadAllLines("CustomContent/Saved.d4h"));
		Do("click LevelIO Clear", "");
		Assert.Null(Live("Block(Clone)"));
		Do("set FileName Text.text Saved", "click FileName UpdateText", "click LevelIO ReadLevel");
		Assert.True(Live("Block(Clone)"));
		// Reading a missing file spawns nothing, so only one Block(Clone) remains.
		Do("set FileName Text.text Missing", "click FileName UpdateText", "click LevelIO ReadLevel");
		Assert.Single(All<GameObject>(), o => o.name == "Block(Clone)");
	}

	[Fact]
	public void TestRunsTheLevelAndStopPutsTheLayoutBack()
	{
		Editor();
		// Three presses choose the player.
		SwitchTo(3);
		Do("Jump", "click LevelIO Test");
		Assert.Equal(1, Time.timeScale);
		// Test writes the current layout to Temp.d4h before running it.
		Assert.Contains("Player 0 0 0 0 0 0 1 1 PlayerCharacter(Clone) ", File.ReadAllLines("CustomContent/Temp.d4h"));
		Frames(20);
		// With no floor under it, the player has fallen below y -0.5 after 20 frames.
		Assert.True(At(P).y < -0.5f);
		Do("click LevelIO Stop", "");
		Assert.Equal(0, Time.timeScale);
		// Stop pauses time again and puts the player back where it was placed.
		Assert.Equal(Vector3.zero, At(P));
		Do("click LevelIO Clear", "");
		Assert.Null(Live(P));
		Do("click LevelIO Exit");
		Assert.Equal(1, Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EraserRemovesTaggedObjectsWithinOneUnitThenItself()
	{
		Editor();
		SwitchTo(2);
		Do("Jump");
		Frames(8, "Horizontal=1");
		Do("Jump", "Horizontal=-1", "Horizontal=-1");
		// Together with the two presses above, this makes eleven, the same count after which
		// RuleTests finds the Eraser shown.
		SwitchTo(9);
		Do("Jump", "");
		// Only the spike at x 0 is left; the eraser has also removed its own clone.
		Assert.Equal(new[] { 0f }, All<Spikes>().Select(s => s.transform.position.x));
		Assert.Null(Live("Eraser(Clone)"));
		Assert.True(Live("LevelEditor") && Live("Localization"));
	}

	[Fact]
	public void CameraFollowsTheCursorOrThePlayerAndZooms()
	{
		Editor();
		var camera = Live("Main Camera");
		Do("Camera_Zoom=1");
		Assert.Equal(5.2f, camera.GetComponent<UnityEngine.Camera>().orthographicSize, 3);
		Do("Camera_Zoom=-20");
		// A large negative zoom stops at a size of 2.
		Assert.Equal(2, camera.GetComponent<UnityEngine.Camera>().orthographicSize);
		Do("Camera_Reset");
		Assert.Equal(5, camera.GetComponent<UnityEngine.Camera>().orthographicSize);
		Frames(4, "Horizontal=1");
		// The camera follows the cursor and keeps z at -10.
		Assert.Equal(new Vector3(1, 0, -10), camera.transform.position);
		SwitchTo(3);
		Do("Jump", "click LevelIO Test", "", "");
		// In a test run, the camera follows the player instead, with the same z offset.
		Assert.Equal(At(P) + new Vector3(0, 0, -10), camera.transform.position);
	}

	[Fact]
	public void PixelArtBecomesColouredBlocksAndColourModifiers()
	{
		Editor();
		Do("set ColorBlockGen ColorBlockGen.generate true", "");
		var blocks = All<GameObject>().Where(o => o.name == "0" || o.name == "1").Select(o => o.name + " " + o.transform.position.x + " "
			+ o.transform.position.y + " " + o.GetComponent<SpriteRenderer>().color.b);
		// The strings are sorted before comparing, so the order in which blocks spawn does not
		// matter.
		Assert.Equal(new[] { "0 0 0 0", "0 0.1 0 0", "1 0.1 0.1 1", "1 0.2 0 1" }, blocks.OrderBy(b => b));
		// Field 9 of a level line is the object name, as HostTest.Line builds it: tag, x, y, three
		// zeros, rotation, two scale values, name.
		Assert.Equal(new[] { "Color(0.255.0.0.255.)", "Color(1.0.0.255.255.)", "Trigger(0)", "Trigger(1)" },
			File.ReadAllLines("ColorMods.txt").Select(l => l.Split(' ')[9]));
	}

	[Fact]
	public void ModifierLinesColourOrTriggerTheirObjectsAndAreSavedAgain()
	{
		Level(Line("Block", 0, 0, "7") + Line("Block", 1, 0, "8") + Line("Modifier", 0, 0, "Color(7.0.255.0.255.)") + Line("Modifier", 0, 0, "Trigger(8)"), true);
		Do("");
		Assert.Equal(new Color(0, 1, 0, 1), Get<SpriteRenderer>("7").color);
		Assert.Equal(new[] { false, true }, new[] { Get<Collider2D>("7").isTrigger, Get<Collider2D>("8").isTrigger });
		// UpdateText with no new text still saves to T.d4h, the file that Level opened.
		Do("click FileName UpdateText", "click LevelIO WriteLevel");
		Assert.Equal(2, File.ReadAllLines("CustomContent/T.d4h").Count(l => l.StartsWith("Modifier")));
	}

	[Fact]
	public void FirstTimeHintShowsUntilClosedAndItsLinkOpens()
	{
		Editor();
		Assert.True(Live("HintCanvas"));
		Do("click EditorHint openLink");
		// The link is not opened; it is only written to the console, which output captures.
		Assert.Contains("OpenURL: https://example.com/level-editor-guide", output.ToString());
		Assert.Null(Live("HintCanvas"));
		Do("click LevelIO Clear", "");
		// Clearing the level does not bring the closed hint back.
		Assert.Null(Live("HintCanvas"));
	}

	[Fact]
	public void LabelsShowTheirNameOrTheLocalizedKey()
	{
		Level(Line("Text", 0, 3, "Hello_there") + Line("Text", 0, 4, "#DIALOGUE_CC_WIN"), true);
		Do("");
		// An underscore in a label's name is shown as a space, and a name starting with # is shown
		// as its localized text.
		Assert.Equal("Hello there", Get<TextMesh>("Hello_there").text);
		Assert.Equal("You win!", Get<TextMesh>("#DIALOGUE_CC_WIN").text);
	}
}

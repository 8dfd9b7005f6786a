/*
 * Tests for the custom-content screens, each driven through the HostTest helpers. They check that
 * the level list is built from the files in CustomContent, that a listed level can be played or
 * opened for editing under its file name, and how Workshop upload and update behave. One test also
 * checks that the Upload control is gone when SteamManager is destroyed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ContentTests : HostTest
{
	[Fact]
	public void LevelListHasAButtonForEachLevelFile()
	{
		// The extra .txt file must not get a button. Only the two .d4h names are expected,
		// Example.d4h being present already.
		File.WriteAllText("CustomContent/Other.d4h", "");
		File.WriteAllText("CustomContent/notes.txt", "");
		Do("space", "click Menu CustomContent", "");
		// Each button's label is the Text on its first child. The labels are sorted before
		// comparing, so their order on screen does not matter.
		var labels = All<ContentButton>().Select(b => b.transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal(new[] { "Example.d4h", "Other.d4h" }, labels.OrderBy(l => l));
	}

	[Fact]
	public void ContentButtonPlaysItsLevel()
	{
		Level(Floor(-1, 1) + Line("Player", 0, 1, P) + Line("Spike", 3, 1));
		Assert.Equal(7, Scene);
		Assert.Equal(new Vector3(0, 1, 0), At(P));
		Assert.Equal(new Vector3(3, 1, 0), At("Spike(Clone)"));
	}

	[Fact]
	public void AltContentButtonEditsItsLevelUnderItsName()
	{
		Level(Floor(0, 1), true);
		Do("");
		Assert.Equal(6, Scene);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("T", Get<Text>("FileName").text);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Block").Count(b => b.name == "Block(Clone)"));
		Do("Jump", "click FileName UpdateText", "click LevelIO WriteLevel");
		Assert.Equal(3, File.ReadAllLines("CustomContent/T.d4h").Length);
	}

	[Fact]
	public void UploadPublishesTheLevelAndHidesWithoutSteam()
	{
		Do("space", "click Menu CustomContent", "", "click Upload Pressed");
		Assert.Equal("Uploaded", Get<Text>("UploadLabel").text);
		Assert.Equal(File.ReadAllText("CustomContent/Example.d4h"), File.ReadAllText("Workshop/1/Example.d4h"));
		Assert.Equal(1, PlayerPrefs.GetInt("UploadedToWorkShop"));
		// Restarts the host and destroys SteamManager before the content list is opened. The level
		// buttons must still appear, while Upload must not.
		Host.Start();
		Menu();
		Object.Destroy(Live("SteamManager"));
		Do("click Menu CustomContent", "");
		Assert.True(Live("LevelButton(Clone)") && !Live("Upload"));
	}

	[Fact]
	public void UpdateReplacesAWorkshopItemAndRefusesABadID()
	{
		Do("space", "click Menu CustomContent", "", "click Upload Pressed", "click Upload UpdateItemPressed");
		Assert.True(Live("Panel"));
		File.WriteAllText("CustomContent/Example.d4h", "changed");
		Do("click UpdatePanel UploadUpdate", "set ItemID InputField.text abc", "click UpdatePanel UploadUpdate");
		// Splitting on a word gives one more piece than it has occurrences, so this counts two
		// FormatExceptions: one for the empty ID and one for "abc".
		Assert.Equal(2, output.ToString().Split("FormatException").Length - 1);
		// Neither failed update changed the uploaded copy.
		Assert.NotEqual("changed", File.ReadAllText("Workshop/1/Example.d4h"));
		// ID 1 matches the Workshop/1 folder that the first upload wrote to.
		Do("set ItemID InputField.text 1", "click UpdatePanel UploadUpdate");
		Assert.Equal("changed", File.ReadAllText("Workshop/1/Example.d4h"));
		Do("click UpdatePanel Cancel");
		Assert.Null(Live("Panel"));
	}
}

/*
 * Checks level file rules: saving writes back what was read, bad or short lines, campaign loss,
 * object switching, the first money pickup and death counting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : HostTest
{
	[Fact]
	public void SavedLevelLoadsBackToTheSameObjects()
	{
		// The first line has its own rotation, scale and name, so saving must write back every
		// field exactly as given.
		string level = "Block 1.5 -2 0 0 0 90 2 0.5 Wall \n" + Line("Player", 0, 1, P) + Line("Piston", 3, 0.25f, null, 180) + Line("Text", 0, 4, "Hi_there")
			+ Line("Jump", -1, 1) + Line("Modifier", 0, 0, "Trigger(Wall)");
		Level(level, true);
		Do("", "click FileName UpdateText", "click LevelIO WriteLevel");
		Assert.Equal(level, File.ReadAllText("CustomContent/T.d4h"));
	}

	[Fact]
	public void ShortUnknownAndUnnamedLinesFailOrKeepTheirParts()
	{
		Editor();
		var level = Get<LevelIO>("LevelIO");
		// Too short a line throws ArgumentOutOfRangeException, and an unknown tag throws
		// NullReferenceException.
		Assert.Throws<ArgumentOutOfRangeException>(() => level.SpawnLine("Blo"));
		Assert.Throws<NullReferenceException>(() => level.SpawnLine("Crate 1 1 0 0 0 0 1 1 Box "));
		// Only the first word after the scale becomes the name, so the Text object is found as
		// "two".
		level.SpawnLine("Text 0 2 0 0 0 0 1 1 two words ");
		// With no name given, the Door gets the default name Door(Clone).
		level.SpawnLine("Door 5 5 0 0 0 0 1 1 ");
		Assert.True(Live("two"));
		Assert.Equal(new Vector3(5, 5, 0), At("Door(Clone)"));
	}

	[Fact]
	public void ABadLineStopsTheReadAndTheLevelSpawnsOnce()
	{
		// The bad line stops the read, so "Never" is never spawned.
		Level(Line("Block", 0, 0, "First") + "Blo\n" + Line("Block", 1, 0, "Never"));
		Do("", "");
		Assert.Single(All<GameObject>(), o => o.name == "First");
		Assert.Null(Live("Never"));
		Assert.Contains("ArgumentOutOfRangeException", output.ToString());
		// Reading again through fileName and toggle spawns First a second time.
		Do("set LevelIO LevelIO.fileName T", "set LevelIO LevelIO.toggle true", "", "", "");
		Assert.Equal(2, All<GameObject>().Count(o => o.name == "First"));
	}

	[Fact]
	public void CampaignRoundWithBothSidesGoneIsALossAndPaysNothing()
	{
		// This overwrites the copy of the first campaign level in this test's own folder.
		File.WriteAllText("Campaign/Level1.d4h", Floor(-2, 4) + Line("Player", 0, 1, P) + Line("Spike", 0, 1) + Line("Enemy", 3, 1, E) + Line("Spike", 3, 1));
		Do("space", "click Menu Campaign", "");
		Frames(80);
		Assert.Equal("You lose!", Get<Text>("Message").text);
		Assert.False(Get<Game>("Game").win);
		Assert.Null(Live("Timer"));
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal(0, PlayerPrefs.GetFloat("CampaignTime"));
	}

	[Fact]
	public void SwitchingObjectsWrapsAroundAndShowsOnlyTheChosenOne()
	{
		Editor();
		// Eleven presses reach the Eraser, and a twelfth wraps back to index 0.
		SwitchTo(11);
		Assert.True(Live("Eraser") && !Live("Block"));
		SwitchTo(1);
		Assert.True(Live("Block") && !Live("Eraser"));
		Assert.Equal(0, Get<LevelEditor>("LevelEditor").objIndex);
	}

	[Fact]
	public void FirstMoneyPickupCreatesTheKeyWithItsMoney()
	{
		Test(Floor(-2, 4) + Line("Player", 0, 1, P) + Line("MoneyBag", 2, 1));
		Frames(40, "Horizontal=1");
		Assert.Equal(100, PlayerPrefs.GetInt("MoneyLevel"));
		Assert.Null(Live("MoneyBag(Clone)"));
	}

	[Fact]
	public void DeathsCountOnlyInTheCampaign()
	{
		Test(Floor(-2, 4) + Line("Player", 0, 1, P) + Line("Spike", 0, 1));
		Do("");
		Assert.Equal("DeadCharacter", Live(P).tag);
		Assert.False(PlayerPrefs.HasKey("PlayerDeaths"));
	}
}

/*
 * Plays levels built from HostTest.Line strings, mostly in editor test runs, and checks movement,
 * enemies, hazards, buttons, pistons, jump pads, money, round endings, the campaign and parallax.
 * Objects are found by their level names, and tests that need a new scene state call Host.Start
 * again partway through.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : HostTest
{
	[Fact]
	public void PlayerRunsSlowsJumpsOnlyFromTheGroundAndFacesItsWay()
	{
		// The floor covers x -4 to 12 at y 0, with the player standing on it at (0, 1).
		Test(Floor(-4, 12) + Line("Player", 0, 1, P));
		var player = Get<Player>(P);
		var body = Get<Rigidbody2D>(P);
		Frames(30, "Horizontal=1");
		Assert.True(At(P).x > 1);
		Assert.Contains(Get<SpriteRenderer>(P).sprite, player.walkingSprites);
		Frames(30);
		// Thirty frames with no input bring the player to a stop and back to its alive sprite.
		Assert.Equal(0, body.velocity.x, 2);
		Assert.Equal(player.aliveSprite, Get<SpriteRenderer>(P).sprite);
		Do("Horizontal=-1");
		// Moving left mirrors the sprite by setting the x scale to -1.
		Assert.Equal(-1, Live(P).transform.localScale.x);
		Do("Jump");
		Assert.Equal(5, body.velocity.y);
		// After 26 frames in the air, Jump adds no upward speed, so the player is still falling.
		Frames(26);
		Do("Jump");
		Assert.True(body.velocity.y < 0);
		Assert.Equal(player.jumpSprite, Get<SpriteRenderer>(P).sprite);
		// Once the blocks are tagged Ice, ten frames of running followed by ten idle frames still
		// leave a speed above 5.
		foreach (var block in GameObject.FindGameObjectsWithTag("Block")) block.tag = "Ice";
		Frames(60);
		Frames(10, "Horizontal=1");
		Frames(10);
		Assert.True(body.velocity.x > 5);
	}

	[Fact]
	public void PlayerClimbsSmallStepsFliesWithoutGravityAndLeavesSmallWindows()
	{
		// A block raised 0.1 at x 3 is the small step the player must climb.
		Test(Floor(-2, 8) + Line("Block", 3, 0.1f) + Line("Player", 0, 1, P));
		Frames(80, "Horizontal=1");
		Assert.True(At(P).x > 3);
		// NoGravity lets Vertical input lift the player above y 2.
		Live(P).BroadcastMessage("NoGravity");
		Frames(30, "Vertical=1");
		Assert.True(At(P).y > 2);
		// A 1280 by 560 window sends the game back to scene 0.
		Do("screen 1280 560", "");
		Assert.Equal(0, Scene);
	}

	[Fact]
	public void EnemiesWalkInARandomColourTurnWhenStuckAndJumpAtGaps()
	{
		// Walker starts at 0, heading left toward the block at -2. DumbEnemy starts at 3, heading
		// right toward the end of the floor at 6.
		Test(Floor(-2, 6) + Line("Block", -2, 1) + Line("Enemy", 3, 1, E) + Line("Enemy", 0, 1, "Walker"));
		var colour = Get<SpriteRenderer>(E).color;
		Assert.True(colour.r >= 0.6f && colour.g >= 0.6f && colour.b >= 0.2f);
		// Random direction is turned off so that each enemy's heading is fixed by moveForce.
		Do("set DumbEnemy(Clone) Human.randomDirectionBool false", "set DumbEnemy(Clone) Human.moveForce 0.1", "set Walker Human.moveForce -0.1");
		var walker = Get<Human>("Walker");
		float turned = 0, rising = 0;
		for (int i = 0; i < 400; i++)
		{
			Do("");
			// A positive maximum shows that Walker turned around; a vertical speed above 4 shows
			// that DumbEnemy jumped.
			turned = System.Math.Max(turned, walker.moveForce);
			rising = System.Math.Max(rising, Get<Rigidbody2D>(E).velocity.y);
		}
		Assert.True(turned > 0 && rising > 4);
	}

	[Fact]
	public void EnemiesClimbSmallStepsAndSlideOnIce()
	{
		foreach (var ice in new[] { true, false })
		{
			// Each pass starts fresh, so only the ice pass sees Ice-tagged blocks.
			Host.Start();
			Test(Floor(-4, 4) + Line("Block", -2, 0.1f) + Line("Enemy", 1, 1, E));
			Do("set DumbEnemy(Clone) Human.randomDirectionBool false", "set DumbEnemy(Clone) Human.moveForce -0.1");
			if (ice) foreach (var block in GameObject.FindGameObjectsWithTag("Block")) block.tag = "Ice";
			Frames(15);
			Assert.Equal(ice, Get<Rigidbody2D>(E).velocity.x < -5);
		}
		// In the plain pass, the enemy goes on past the raised block at -2.
		Frames(70);
		Assert.True(At(E).x < -2);
	}

	[Fact]
	public void SpikesKillZonesAndFastPhysicsObjectsKill()
	{
		Test(Floor(-2, 6) + Line("Player", 0, 1, P) + Line("Spike", 2, 1) + Line("Enemy", 4, 1, E) + Line("Spike", 4, 1));
		Frames(50, "Horizontal=1");
		Assert.Equal(new[] { "DeadCharacter", "DeadCharacter" }, new[] { Live(P).tag, Live(E).tag });
		Host.Start();
		// Outside the editor, a player with no floor falls to its death within 80 frames.
		Level(Line("Player", 0, 1, P) + Pen);
		Frames(80);
		Assert.Equal("DeadCharacter", Live(P).tag);
		Host.Start();
		Load(3);
		// A crate dropped from y 12 onto the player in scene 3 kills it.
		Live("PlayerCharacter").transform.position = new Vector3(-3, 1, 0);
		Live("Crate").transform.position = new Vector3(-3, 12, 0);
		Frames(90);
		Assert.Equal("DeadCharacter", Live("PlayerCharacter").tag);
	}

	[Fact]
	public void RezNodeRevivesDeadPlayersAndEnemies()
	{
		Test(Floor(-2, 8) + Line("Player", 0, 1, P) + Line("Enemy", 3, 1, E) + Line("RezNode", 6, 3));
		foreach (var name in new[] { P, E })
		{
			// Each body is revived by moving the node onto it, with one frame to react.
			Live(name).BroadcastMessage("Die");
			Assert.Equal("DeadCharacter", Live(name).tag);
			Live("RezNode(Clone)").transform.position = At(name);
			Do("");
		}
		Assert.Equal(new[] { "Player", "Enemy" }, new[] { Live(P).tag, Live(E).tag });
		// Revival also re-enables the Player and Human components.
		Assert.True(Get<Player>(P).enabled && Get<Human>(E).enabled);
	}

	[Fact]
	public void ButtonsOpenAndCloseTheirDoors()
	{
		Load(3);
		Frames(60, "Horizontal=1");
		Assert.Null(Live("Door"));
		Host.Start();
		// The button and door both named Gate are one pair; the unnamed button at 4 and door at 8
		// keep their default names.
		Test(Floor(-2, 9) + Line("Player", 0, 1, P) + Line("Button", 2, 1, "Gate") + Line("Door", 6, 1, "Gate") + Line("Button", 4, 1) + Line("Door", 8, 1));
		var named = Get<NewButton>("Gate");
		Frames(40, "Horizontal=1");
		// Gate's door list holds just that one door, and it is deactivated.
		Assert.False(named.door.Single().active);
		Assert.Equal(named.sprites[0], Get<SpriteRenderer>("Gate").sprite);
		Assert.True(Live("Door(Clone)"));
		Frames(40, "Horizontal=1");
		Assert.Null(Live("Door(Clone)"));
	}

	[Fact]
	public void PistonsPushWithCooldownRecoilSpriteAndSound()
	{
		// The piston at 3 is turned 180 degrees to face the player. The one named Idle, at -5, is
		// never reached.
		Test(Floor(-6, 6) + Line("Player", 0, 1, P) + Line("Piston", 3, 1, null, 180) + Line("Piston", -5, 1, "Idle", 180));
		var piston = Get<Piston>("Piston(Clone)");
		var sound = Get<AudioSource>("Piston(Clone)");
		var body = Get<Rigidbody2D>(P);
		// This loop waits until the piston's timer starts, meaning it has fired.
		for (int i = 0; i < 100 && piston.timer == 0; i++) Do("Horizontal=1");
		Assert.True(body.velocity.x < 0);
		Assert.Equal(piston.pistonSprites[1], Get<SpriteRenderer>("Piston(Clone)").sprite);
		Assert.Equal(new[] { piston.pistonClip }, sound.played);
		Assert.Empty(Get<AudioSource>("Idle").played);
		// This loop waits for the second firing, which comes only once the timer has passed 0.5.
		for (int i = 0; i < 100 && sound.played.Count == 1; i++) Do("Horizontal=1");
		Assert.True(piston.timer > 0.5f && body.velocity.x >= 0);
		Frames(20, "Horizontal=-1");
		Frames(40);
		// After the player walks away and waits, the piston shows its first sprite again.
		Assert.Equal(piston.pistonSprites[0], Get<SpriteRenderer>("Piston(Clone)").sprite);
		Host.Start();
		Load(3);
		var recoil = All<Piston>().Single().GetComponent<Rigidbody2D>();
		for (int i = 0; i < 100 && recoil.velocity.x == 0; i++) Do("Horizontal=1");
		// In scene 3, a firing piston recoils with an x velocity of 2.
		Assert.Equal(2, recoil.velocity.x, 3);
	}

	[Fact]
	public void RotatorsTurnEachPhysicsStep()
	{
		Load(3);
		Frames(10);
		// After ten frames the rotator has turned a total of 1 degree.
		Assert.Equal(1, All<Rotator>().Single().transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void JumpPadsRemoveEnemiesAndEndTheRoundForThePlayerOutsideTheEditor()
	{
		// Pen keeps an enemy alive, so the round goes on until the player reaches the pad.
		Level(Floor(-2, 6) + Line("Player", 0, 1, P) + Line("Jump", 2, 1) + Line("Enemy", 5, 1, "OnPad") + Line("Jump", 5, 1) + Pen);
		for (int i = 0; i < 50 && Time.timeScale == 1; i++) Do("Horizontal=1");
		Assert.Null(Live("OnPad"));
		// Reaching the pad outside the editor slows time to 0.1 and marks a win.
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(Get<Game>("Game").win);
		// After 800 frames, time runs at 1 again and win is cleared.
		Frames(800);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Game>("Game").win);
		Host.Start();
		// In an editor test run, the same pad leaves time at 1.
		Test(Floor(-2, 6) + Line("Player", 0, 1, P) + Line("Jump", 2, 1));
		Frames(50, "Horizontal=1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MoneyBagPaysThePlayerAndEnemiesDestroyIt()
	{
		PlayerPrefs.SetInt("MoneyLevel", 0);
		// The bag at 2 pays the player. The enemy standing on the bag at 6 destroys it.
		Test(Floor(-2, 8) + Line("Player", 0, 1, P) + Line("MoneyBag", 2, 1) + Line("MoneyBag", 6, 1, "Bag") + Line("Enemy", 6, 1, E));
		Frames(40, "Horizontal=1");
		Assert.Equal(100, PlayerPrefs.GetInt("MoneyLevel"));
		Assert.Empty(All<MoneyBag>());
	}

	[Fact]
	public void RoundEndsInAWinWhenThePlayerDiesAndALossWhenTheEnemiesDo()
	{
		Level(Floor(-2, 6) + Line("Player", 0, 1, P) + Line("Spike", 5.5f, 1) + Pen);
		Frames(100, "Horizontal=1");
		Assert.Equal(0.1f, Time.timeScale);
		// A player dying on the spike ends the round as a win, and deaths are not counted outside
		// the campaign.
		Assert.Equal("Time: 1.94 seconds", Get<Text>("Timer").text);
		Assert.Equal("You win!", Get<Text>("Message").text);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerDeaths"));
		Frames(260);
		Assert.Equal(2, Scene);
		Assert.Empty(All<SpawnTemp>());
		Host.Start();
		Level(Floor(-2, 2) + Line("Player", 0, 1, P) + Line("Enemy", 2, 1, E) + Line("Spike", 2, 1));
		// Each reload of scene 7 prints "scene 7", so counting these lines tells when a round has
		// restarted.
		int loads = Regex.Matches(output.ToString(), "scene 7").Count;
		for (int round = 1; round <= 2; round++)
		{
			Frames(80);
			Assert.Equal("You lose!", Get<Text>("Message").text);
			for (int i = 0; i < 300 && Regex.Matches(output.ToString(), "scene 7").Count < loads + round; i++) Do("");
			Do("");
			Assert.Equal(7, Scene);
			Assert.Equal(new Vector3(0, 1, 0), At(P));
			Assert.Equal(new Vector3(2, 1, 0), At(E));
			// Each lost round reloads the same layout, with all five floor blocks from Floor(-2,
			// 2) and both characters at their placed spots.
			Assert.Equal(5, All<GameObject>().Count(o => o.name == "Block(Clone)"));
		}
		Do("Cancel", "");
		Assert.Equal(1, Scene);
		// Leaving to the menu removes every SpawnTemp.
		Assert.Empty(All<SpawnTemp>());
	}

	[Fact]
	public void CampaignPlaysItsLevelsInOrderAddingUpMoneyTimeAndDeaths()
	{
		Do("space", "click Menu Campaign", "");
		Frames(90, "Horizontal=1");
		Frames(300);
		// After the first level, these values are expected: scene 7, CLevel 1, Money 1100 and one
		// death.
		Assert.Equal(new[] { 7, 1, 1100, 1 }, new[] { Scene, PlayerPrefs.GetInt("CLevel"), PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("PlayerDeaths") });
		Do("");
		Assert.Equal(new Vector3(6, 1, 0), At("Spike(Clone)"));
		Frames(130, "Horizontal=1");
		Frames(30);
		Assert.Equal("Money won: 2200", Get<Text>("Money").text);
		Assert.Matches(@"^You won the game in: [3-9]\.\d\d? seconds$", Get<Text>("Timer").text);
		Frames(300);
		Assert.Equal(1, Scene);
		// Finishing the game records BeatCampaign, clears the campaign values and keeps the death
		// count at 2.
		Assert.Equal(new[] { 1, 0, 0, 0, 2 }, new[] { PlayerPrefs.GetInt("BeatCampaign"), PlayerPrefs.GetInt("Campaign"), PlayerPrefs.GetInt("CLevel"),
			PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("PlayerDeaths") });
	}

	[Fact]
	public void ParallaxBackgroundFollowsTheCameraByItsFactors()
	{
		Load(3);
		Frames(30, "Horizontal=1");
		Frames(60);
		Vector3 camera = At("Main Camera"), background = At("Background");
		// Both axes of the background follow the camera at half its offset.
		Assert.Equal(camera.x * 0.5f, background.x, 4);
		Assert.Equal(camera.y * 0.5f, background.y, 4);
	}
}

/*
 * Checks the start-up warning, the main menu and its panels, the title sequence, blinking and
 * pulsing text, the message of the day fetched over HTTP, objects shown by date or by preference,
 * and the music manager. Several tests call Host.Start again partway through to see what a fresh
 * start does with the PlayerPrefs written so far.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
	[Fact]
	public void WarningRecordsEpilepsySafeAndIsThenPassedAtOnce()
	{
		// An x press leaves the warning in place, while space passes it without recording
		// EpilepsySafe.
		Do("x", "");
		Assert.Equal(0, Scene);
		Do("space", "");
		Assert.Equal(1, Scene);
		Assert.False(PlayerPrefs.HasKey("EpilepsySafe"));
		Host.Start();
		// After e, the following start passes the warning on an empty line, so e is what records
		// the choice.
		Do("e", "");
		Assert.Equal(1, Scene);
		Host.Start();
		Do("");
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void MainMenuOpensItsPanelsAndScenes()
	{
		// Setting EpilepsySafe first lets the empty lines go straight past the warning.
		PlayerPrefs.SetInt("EpilepsySafe", 1);
		Do("", "");
		// RandomMessage has disabled itself after setting the splash text to one of its messages.
		Assert.False(Get<RandomMessage>("Splash").enabled);
		Assert.Contains(Get<Text>("Splash").text, Get<RandomMessage>("Splash").messages);
		Do("click Menu Play");
		Assert.True(Live("PlayCanvas") && !Live("TitleCanvas"));
		Do("click Menu TitleBack", "click Menu CustomContent");
		Assert.True(Live("ContentCanvas") && Live("ContentBack") && !Live("TitleCanvas"));
		Do("click Menu CustomBack");
		Assert.True(Live("TitleCanvas") && !Live("ContentCanvas") && !Live("ContentBack"));
		PlayerPrefs.SetInt("CLevel", 1);
		PlayerPrefs.SetInt("PlayerDeaths", 3);
		Do("click Menu Campaign");
		// Campaign loads scene 7, sets Campaign to 1 and clears CLevel and PlayerDeaths.
		Assert.Equal(new[] { 7, 1, 0, 0 }, new[] { Scene, PlayerPrefs.GetInt("Campaign"), PlayerPrefs.GetInt("CLevel"), PlayerPrefs.GetInt("PlayerDeaths") });
		Do("Cancel", "click Menu LevelEditor");
		Assert.Equal(6, Scene);
		// The editor scene opens paused, with timeScale 0.
		Assert.Equal(0, Time.timeScale);
		Do("click LevelIO Exit", "click Menu LoadGameJam");
		Assert.Equal(4, Scene);
		Do("click Menu Exit");
		Assert.False(Application.quitRequested);
		// The first Exit does not quit; after an x press, Exit does.
		Do("x", "click Menu Exit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TitleSequenceShowsTheFadeAndPlotThenLoadsTheFirstLevel()
	{
		Load(2);
		Do("a");
		Assert.True(Live("Fade") && !Live("Plot"));
		// After 101 frames the plot shows and the fade has stopped at alpha 0.8.
		Frames(101);
		Assert.True(Live("Plot"));
		Assert.Equal(0.8f, Get<SpriteRenderer>("Fade").color.a);
		Do("b");
		Assert.Equal(3, Scene);
	}

	[Fact]
	public void PressAnyKeyBlinksThenLoadsItsScene()
	{
		Load(4);
		var alphas = Enumerable.Range(0, 15).Select(i => { Do(""); return Get<Text>("PressAnyKey").color.a; }).ToList();
		Assert.Equal(1f, alphas.Max());
		// Over 15 frames the alpha reaches 1 and ends near 0.5.
		Assert.Equal(0.5f, alphas.Last(), 3);
		Do("k");
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void SplashShowsAMessageAndPulsesItsScale()
	{
		Menu();
		var scales = Enumerable.Range(0, 120).Select(i => { Do(""); return Live("Splash").transform.localScale.y; }).ToList();
		var splash = Get<RandomMessage>("Splash");
		Assert.Contains(splash.myText.text, splash.messages);
		// Over 120 frames the y scale goes below 0.36 and above 1.49.
		Assert.True(scales.Min() < 0.36f && scales.Max() > 1.49f);
		splash.messages = new[] { "Only" };
		// With the list replaced by a single message, pressing n can only pick "Only".
		Do("n");
		Assert.Equal("Only", splash.myText.text);
	}

	/// <summary>
	/// Polls up to 500 times with 10 ms sleeps, about five seconds, while the text still starts
	/// with "Loading". It returns whatever text is shown then, even if that is still the loading
	/// text.
	/// </summary>
	static string MessageOfTheDay()
	{
		for (int i = 0; i < 500 && Get<Text>("MOTD").text.StartsWith("Loading"); i++)
		{
			Thread.Sleep(10);
			Do("");
		}
		return Get<Text>("MOTD").text;
	}

	[Fact]
	public async Task MessageOfTheDayShowsLoadingThenTheServedTextOrTheError()
	{
		// Binding to port 0 gets a free port from the system; it is released at once so that
		// HttpListener can take it.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string link = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		var server = new HttpListener();
		server.Prefixes.Add(link);
		server.Start();
		// MOTD_LINK points the game at the local server. The finally block clears it again for
		// later tests.
		Environment.SetEnvironmentVariable("MOTD_LINK", link);
		try
		{
			// The wait for a request starts before the menu loads, so the game's request is
			// accepted.
			var request = server.GetContextAsync();
			Do("space", "");
			Assert.StartsWith("Loading", Get<Text>("MOTD").text);
			// Disposing the writer closes the response stream, which ends the response.
			using (var writer = new StreamWriter((await request).Response.OutputStream)) writer.Write("Served here");
			Assert.Equal("Served here", MessageOfTheDay());
			// With the server stopped, the next start can't connect and shows an error containing
			// "refused".
			server.Stop();
			Host.Start();
			Do("space", "");
			Assert.Contains("refused", MessageOfTheDay());
		}
		finally { Environment.SetEnvironmentVariable("MOTD_LINK", null); }
	}

	[Fact]
	public void DateSurpriseStaysOnlyOnItsDay()
	{
		// Today's date keeps the object active; the same day one month later does not.
		foreach (var (day, kept) in new[] { (DateTime.Now, true), (DateTime.Now.AddMonths(1), false) })
		{
			Host.Start();
			Menu();
			var surprise = Get<IfDateEnable>("DateSurprise").myObject;
			Do("set DateSurprise IfDateEnable.myMonth " + day.Month, "set DateSurprise IfDateEnable.myDay " + day.Day, "");
			Assert.Equal(kept, surprise && surprise.active);
			// Either way, the IfDateEnable component is gone after its check.
			Assert.Null(Get<IfDateEnable>("DateSurprise"));
		}
	}

	[Fact]
	public void ButtonSwapMovesOnAndIfPrefDisableRecordsItsButton()
	{
		Do("space", "");
		Assert.Null(Live("SwapButtonB"));
		Do("click ButtonSwap Swap");
		Assert.True(Live("SwapButtonB") && !Live("SwapButtonA"));
		// Swap shows button B and records 1 under SwapButtonB, which the next start reads.
		Assert.Equal(1, PlayerPrefs.GetInt("SwapButtonB"));
		Host.Start();
		Do("space", "");
		Assert.True(Live("SwapButtonB"));
		// Two swaps after the restart return to A and record 0.
		Do("click ButtonSwap Swap", "click ButtonSwap Swap");
		Assert.True(Live("SwapButtonA") && !Live("SwapButtonB"));
		Assert.Equal(0, PlayerPrefs.GetInt("SwapButtonB"));
	}

	[Fact]
	public void SecretKeyLoadsItsSceneAndMSwitchesTheMusic()
	{
		Do("space", "", "m");
		// The first m sets MusicVolume to 1; the second m, after an empty line, leaves 0 for the
		// next start.
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Do("", "m");
		Host.Start();
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
		// F12 on the menu loads scene 6.
		Do("space", "f12");
		Assert.Equal(6, Scene);
	}

	[Fact]
	public void OneMusicManagerSurvivesLoadsFollowsTheEnemiesAndLeavesOnTheMenu()
	{
		Level(Floor(-2, 2) + Line("Player", 0, 1, P) + Pen);
		var music = GameObject.FindGameObjectWithTag("Music Manager");
		Do("");
		// A pitch of 1.1 is expected while the penned enemy is alive.
		Assert.Equal(1.1f, music.GetComponent<AudioSource>().pitch);
		Load(7);
		Do("");
		// After scene 7 loads, exactly one music manager exists, and it is the same object.
		Assert.Same(music, GameObject.FindGameObjectsWithTag("Music Manager").Single());
		Do("Cancel", "");
		// Unity's == treats a destroyed object as null, so this checks that Cancel destroyed the
		// manager.
		Assert.True(music == null);
	}

	[Fact]
	public void MusicMutedOrUnmutedStaysSoAtTheNextStart()
	{
		// The second pass starts from the muted state the first pass saved, so its m press unmutes
		// to 0.5.
		foreach (var volume in new[] { 0f, 0.5f })
		{
			Host.Start();
			Level(Pen);
			Do("", "m");
			Host.Start();
			Level(Pen);
			Do("", "");
			Assert.Equal(volume, GameObject.FindGameObjectWithTag("Music Manager").GetComponent<AudioSource>().volume);
		}
	}
}

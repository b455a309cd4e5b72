/*
 * Drives the game end to end through Host.Run, with the commands a user types, and checks the
 * scene reached, GameManager's statics, the tweens, the saved keys and the ad counters. The engine
 * lives in static fields, so each test's constructor makes a new Host that resets them, and
 * parallel runs are turned off for the whole assembly. Host sets each frame to 0.1 s, so at
 * timeScale 1 a count of frames is a tenth of that many seconds.
 */
using System;
using System.IO;
using System.Linq;
using admob;
using Heyzap;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example joins it, with the commands a user types; each test
/// starts from a clean engine.</summary>
public class GameTests
{
	/// <summary>
	/// Collects all Host output, so tests can check the scenes passed through, such as "scene 27
	/// Loading".
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Host host;

	public GameTests() { host = new Host(output); }

	/// <summary>
	/// Looked up on each use, because every load builds a new GameManager.
	/// </summary>
	GameManager Game { get { return host.Find<GameManager>(); } }

	/// <summary>
	/// Ignores Run's result, and errors go to output rather than failing the test; a test that
	/// needs to see the quit calls Run directly.
	/// </summary>
	void Do(params string[] lines) { foreach (var line in lines) host.Run(line); }

	/// <summary>
	/// The confetti counts as firing when the first popper's timer is enabled.
	/// </summary>
	static bool Confetti(GameManager game) { return game.PartyPopper1.GetComponent<TriggerParticlesTimer>().enabled; }

	[Fact]
	public void LevelMenuHidesACoverOnceTheLevelBeforeIsSaved()
	{
		PlayerPrefs.SetInt("Level01", 1);
		Do("load 1", "frames 1");
		Assert.False(host.Find<LevelSelection>().level02L.activeSelf);
		Assert.True(host.Find<LevelSelection>().level03L.activeSelf);
	}

	[Fact]
	public void ChoosingALevelGoesThroughTheLoadingScene()
	{
		// The click's frame requests scene 6 ("Level 5"), and Settle passes through Loading scene
		// 27 to get there, all within one command.
		Do("load 1", "click Level05");
		Assert.Contains("scene 27 Loading", output.ToString());
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("Level 5", Application.loadedLevelName);
	}

	[Fact]
	public void BackReturnsToTheMainMenu()
	{
		Do("load 1", "click Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelMenuQuitPanel()
	{
		Do("load 1", "key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(host.Find<LevelSelection>().QuitPanel.activeSelf);
		Do("click No");
		Assert.Equal(1, Time.timeScale);
		Assert.False(host.Find<LevelSelection>().QuitPanel.activeSelf);
		// Yes quits, so Run returns false.
		Assert.False(host.Run("click Yes"));
	}

	[Fact]
	public void ALevelStartsWithOnlyTheControlsChooser()
	{
		// All three flags are set first, to show that loading a level clears them.
		GameManager._isMission = GameManager._isComplete = GameManager._isOver = true;
		Do("load 2", "frames 1");
		var panels = typeof(GameManager).GetFields().Where(f => typeof(UITweener).IsAssignableFrom(f.FieldType))
			.ToDictionary(f => f.Name, f => ((UITweener)f.GetValue(Game)).shown);
		Assert.Equal(new[] { "ControlsPanel" }, panels.Where(p => p.Value).Select(p => p.Key));
		Assert.False(GameManager._isMission || GameManager._isComplete || GameManager._isOver);
		Assert.False(Confetti(Game) || Game.RccCanvas.enabled);
		// The tests pair VISIBILITY with farClipPlane at a factor of 1000: 0.35 gives 350 here,
		// and 0.8 gives 800 later; the camera is compared to two decimal places.
		Assert.Equal(0.35f, PlayerPrefs.GetFloat("VISIBILITY"));
		Assert.Equal(350, Game.mainCamera.farClipPlane, 2);
	}

	[Fact]
	public void TiltControlStartsTheDriving()
	{
		Do("load 2", "click TiltControl");
		Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.False(Game.ControlsPanel.shown);
		Assert.True(Game.MainPanel.shown && Game.RccCanvas.enabled);
	}

	[Fact]
	public void ParkingFiveSecondsCompletesTheLevel()
	{
		// 52 frames are 5.2 s in the bay. Completion is still false at 5.2 s and true by 8.4 s;
		// the panel is hidden at 8.4 s and shown by 10.9 s.
		Do("load 2", "click ButtonControl", "enter", "frames 52");
		Assert.True(GameManager._isMission);
		Assert.True(Confetti(Game));
		Assert.False(GameManager._isComplete);
		Do("frames 32");
		Assert.True(GameManager._isComplete);
		Assert.False(Game.GameCompletedPanel.shown);
		Do("frames 25");
		Assert.True(Game.GameCompletedPanel.shown && Game.GameCompleteTopContainer.shown);
		Assert.Equal(0, Time.timeScale);
		// Scene 2 is "Level 1", so it saves Level01.
		Assert.Equal(1, PlayerPrefs.GetInt("Level01"));
	}

	[Fact]
	public void OverShowsTheGameOverPanelAfterASecond()
	{
		// 8 frames (0.8 s) leave the panel hidden; 12 frames (1.2 s) show it.
		Do("load 2", "over", "frames 8");
		Assert.False(Game.GameOverPanel.shown);
		Do("frames 4");
		Assert.True(Game.GameOverPanel.shown && Game.GameOverLeftContainer.shown);
		Assert.False(Game.MainPanel.shown);
	}

	[Fact]
	public void PauseAndResume()
	{
		Do("load 2", "click ButtonControl", "click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Game.PauseGamePanel.shown);
		Assert.False(Game.MainPanel.shown || Game.RccCanvas.enabled);
		Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause || Game.PauseGamePanel.shown);
		Assert.True(Game.MainPanel.shown && Game.RccCanvas.enabled);
	}

	[Fact]
	public void RestartNextAndHome()
	{
		// Restart reloads scene 3; Next then goes to scene 4, named "Level 3" (4 − 1), and Home
		// passes through Loading scene 41 to scene 0.
		Do("load 3", "click ButtonControl", "click Restart");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Game.ControlsPanel.shown);
		Do("click Next");
		Assert.Equal("Level 3", Application.loadedLevelName);
		Do("click Home");
		Assert.Contains("scene 41 Loading", output.ToString());
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void NoOnTheLevelsQuitPanelResumesTimeAndSound()
	{
		Do("load 2", "key Escape");
		Assert.True(Game.QuitGamePanel.shown && AudioListener.pause);
		Assert.Equal(0, Time.timeScale);
		Do("click No");
		Assert.False(Game.QuitGamePanel.shown || AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SettingsSaveTheViewDistanceForTheNextLevel()
	{
		Do("load 2", "click SettingsButton");
		Assert.True(Game.SettingsPanel.shown);
		Do("slider 0.8", "frames 1");
		Assert.Equal(800, Game.mainCamera.farClipPlane, 2);
		Do("click CloseSettingsButton");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("VISIBILITY"));
		Do("click Next");
		Assert.Equal(0.8f, Game.visibilitySlider.value);
	}

	[Fact]
	public void CameraSwitchingCyclesThroughTheCameras()
	{
		Do("load 2");
		var cameras = host.Find<CameraSwitching>().cameraList;
		var active = () => Array.FindIndex(cameras, c => c.gameObject.activeSelf);
		// Fill made three cameras, and only the first starts active.
		Assert.Single(cameras, c => c.gameObject.activeSelf);
		Assert.Equal(0, active());
		foreach (var expected in new[] { 1, 2, 0 })
		{
			Do("click SwitchCamera");
			Assert.Single(cameras, c => c.gameObject.activeSelf);
			Assert.Equal(expected, active());
		}
	}

	[Fact]
	public void CreditsPlayTheMusicAndReturnToTheMainMenu()
	{
		Do("load 28");
		Assert.True(host.Find<AudioSource>().isPlaying);
		Do("key Escape");
		Assert.Equal(0, Application.loadedLevel);
		Do("load 28", "click OnTweenFinished");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GarmeniaSpawnsItsPrefabOnce()
	{
		Do("load 2", "enter", "frames 70");
		Assert.Single(GameObject.sceneObjects, o => o.name == "kuchBhi(Clone)");
	}

	[Fact]
	public void ParkingStartsAtTwoOrLessAndStopsWhenTheCarLeavesSlowly()
	{
		// Entering at 2.5 does not start parking; at 2 it does, and leaving at 2.5 stops it and
		// resets the timer.
		Do("load 2", "speed 2.5", "enter", "frames 1");
		Assert.False(Game._isParking);
		Do("speed 2", "frames 10", "speed 2.5", "leave", "frames 60");
		Assert.False(Game._isParking || GameManager._isMission);
		Assert.Equal(0, Game.ParkingTimer);
	}

	[Fact]
	public void ANumberedSceneSavesABikeKey()
	{
		// Scene 44 is named "03" (44 − 41); after 11 s parked it saves Bike03 and no Level key.
		Do("load 44", "enter", "frames 110");
		Assert.Equal("03", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Bike03"));
		Assert.DoesNotContain(PlayerPrefs.keys.Keys, k => k.StartsWith("Level"));
	}

	/// <summary>
	/// The ending decides the order in which networks are tried. After parking the order is vungle,
	/// unityads, heyzap, admob; after game over it is heyzap, admob, unityads, vungle, and then
	/// startapp, which needs nothing ready.
	/// </summary>
	[Theory]
	[InlineData("enter", "vungle unityads heyzap admob", "vungle")]
	[InlineData("enter", "unityads heyzap admob", "unityads")]
	[InlineData("enter", "heyzap admob", "heyzap")]
	[InlineData("enter", "admob", "admob")]
	[InlineData("over", "vungle unityads heyzap admob", "heyzap")]
	[InlineData("over", "vungle unityads admob", "admob")]
	[InlineData("over", "vungle unityads", "unityads")]
	[InlineData("over", "vungle", "vungle")]
	[InlineData("over", "", "startapp")]
	public void TheFirstReadyInterstitialIsShownOnce(string ending, string ready, string expected)
	{
		Do("load 2");
		foreach (var network in ready.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Do("ready " + network);
		Do(ending, "frames 120");
		var shown = new[] { ("vungle", Vungle.shown), ("unityads", Advertisement.shown), ("heyzap", HZInterstitialAd.shown),
			("admob", Admob.shown), ("startapp", StartAppWrapper.shown) };
		// Exactly one counter is non-zero, and it is 1, so even with several networks ready only
		// one ad is shown in 12 s.
		Assert.Equal(new[] { (expected, 1) }, shown.Where(s => s.Item2 > 0));
	}
}

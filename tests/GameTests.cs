/*
 * Drives the example through its text commands and checks the scene, PlayerPrefs and the captured
 * console as a player would see them. xUnit builds a fresh instance for each test, and its
 * constructor clears the game's static flags and prefs and redirects Console, so Lines counts only
 * that test's output; loading a level clears the scene objects. The tests cannot run in parallel
 * because Player, PlayerPrefs, GamePlayManager's flags and Console are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the jobs through the example's scenes and reads what a player would see.</summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		GamePlayManager.isGameStarted = GamePlayManager.isGamePaused = GamePlayManager.isGameOvered = false;
		GamePlayManager.admobCalledCount = 0;
		Player.quit = false;
		Console.SetOut(output);
	}

	static void Play(params string[] commands)
	{
		foreach (var command in commands)
			Example.Run(command);
	}

	/// <summary>
	/// Waits 2.5 seconds so the objective dialog has appeared, as
	/// LevelShowsObjectiveThenCountsDownAndMovesOn checks, then presses its start button.
	/// </summary>
	static void StartLevel(int level) => Play($"load {level}", "wait 2.5", "click ButtonStart");
	static bool Shown(string name) => GameObject.Find(name);
	/// <summary>
	/// Get finds objects even when they are inactive, unlike Shown, which goes through Find and so
	/// sees only active ones.
	/// </summary>
	static GameObject Get(string name) => Player.objects.First(o => o.name == name);
	static string TextOf(string name) => Get(name).GetComponent<Text>().text;
	/// <summary>
	/// Counts the lines of this test's output that contain the text.
	/// </summary>
	int Lines(string text) => output.ToString().Split('\n').Count(l => l.Contains(text));

	[Fact]
	public void MainMenuSetsUpAdsRatesOnceAndHandlesItsButtons()
	{
		// RateUs starts at 1, so the menu asks for a rating once and the test expects it set back
		// to 0.
		PlayerPrefs.SetInt("RateUs", 1);
		Play("load 0", "click ButtonMore", "click ButtonExit", "click ButtonExit");
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "ads initialized", "text to speech", "ad network loaded", "rate us", "more apps" }.Select(Lines));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal(1, Lines("AdMob interstitial"));
		Assert.True(Shown("exitDia"));
		Assert.False(Shown("ButtonPlay"));
		Play("click ButtonNo", "key Escape");
		Assert.False(Shown("exitDia"));
		Assert.True(Shown("ButtonPlay"));
		Assert.Equal(1, Lines("alert Exit"));
		Play("click ButtonPlay");
		Assert.Equal(1, Application.loadedLevel);
		Play("load 0", "click ButtonYes");
		Assert.True(Player.quit);
	}

	[Fact]
	public void LevelShowsObjectiveThenCountsDownAndMovesOn()
	{
		Play("load 5", "wait 1");
		Assert.False(Shown("objective"));
		Play("wait 1.5");
		Assert.True(Shown("objective") && Shown("btn_ok"));
		Assert.Equal("Drive and Park Vehicle one by one on the Train.", TextOf("helpText"));
		Play("click ButtonStart", "wait 1.5");
		Assert.False(Shown("objective") || Shown("btn_ok"));
		Assert.True(Shown("btn_paused"));
		// With the gameTime of 60 set in Build, 1.5 seconds of play leave 58 on the clock and
		// totalTimeToComplete reads 1 Seconds.
		Assert.Equal("58", TextOf("timeText"));
		Assert.Equal("1 Seconds", TextOf("totalTimeToComplete"));
		Play("click Btn_Next");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void ParkingEachCarOnTheTrainSucceeds()
	{
		StartLevel(2);
		// Car1's spot is Parking1 at (10, 0, 30); parking it hands control to Car2, which becomes
		// non-kinematic.
		Play("move Car1 10 0 30");
		Assert.False(Shown("Car1") || Shown("Parking1"));
		Assert.True(Shown("TrainCar1") && Shown("Parking2"));
		Assert.False(Get("Car1").GetComponent<VehicleControl>().enabled);
		Assert.False(Get("Car2").GetComponent<Rigidbody>().isKinematic);
		Play("move Car2 20 0 30", "move Car3 30 0 30");
		Assert.True(Shown("TrainCar3") && Shown("dia_success"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void ParkingAFourthCarStillSucceeds()
	{
		Play("load 2");
		// The fourth car is added after the load frame has built the scene and started its
		// scripts, and success still waits for it.
		Example.Car(Get("MainCamera").GetComponent<VehicleManager>(), 4);
		Play("wait 2.5", "click ButtonStart", "move Car1 10 0 30", "move Car2 20 0 30", "move Car3 30 0 30");
		Assert.False(Shown("dia_success"));
		Play("move Car4 40 0 30");
		Assert.True(Shown("dia_success") && Shown("TrainCar4"));
	}

	[Fact]
	public void TrainRunsTheWaypointsToTheFinish()
	{
		StartLevel(3);
		Play("click Btn_TrainStart", "wait 4");
		Assert.False(Shown("Marker1") || Shown("Marker2"));
		Play("wait 6");
		Assert.True(Shown("dia_success"));
		var end = Get("Train").transform.position;
		Play("wait 1");
		Assert.Equal(end, Get("Train").transform.position);
		// The train's final position holds still and lies short of the last corner at z 120.
		Assert.InRange(end.z, 110, 120);
	}

	[Fact]
	public void BusPicksUpAtTheFirstStopAndDropsAtTheSecond()
	{
		StartLevel(1);
		// 7.1 seconds is 355 frames, enough for the bus stop timer and the pick-up that follows.
		Play("move Bus 0 0 20", "wait 7.1");
		Assert.False(Shown("Passenger1") || Shown("Passenger2"));
		Assert.True(Shown("objective") && Shown("coinsAnimation"));
		Assert.Equal(300, PlayerPrefs.GetInt("totalScore"));
		Assert.False(GamePlayManager.isGameStarted);
		Play("click ButtonStart", "move Bus 0 0 100", "wait 3.1");
		Assert.True(Shown("Passenger1") && Get("Bus").GetComponent<Rigidbody>().isKinematic);
		Play("key Return");
		Assert.False(Get("Bus").GetComponent<Rigidbody>().isKinematic);
		Play("wait 1");
		Assert.True(Shown("dia_success"));
		Assert.False(Shown("BusStop2"));
		Assert.False(Shown("objective"));
		Assert.Equal(600, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void CameraTrailsBehindAndAboveWithDamping()
	{
		Play("load 1");
		// On the first frame the camera is still low, between 0.1 and 1, before damping raises it.
		Assert.InRange(Get("MainCamera").transform.position.y, 0.1f, 1);
		Play("wait 5");
		var camera = Get("MainCamera").transform;
		Assert.Equal(-10, camera.position.z, 2);
		Assert.Equal(5, camera.position.y, 1);
		// Sitting 5 above and 10 behind the bus, the camera looks down by atan(5/10), about 26.6
		// degrees.
		Assert.Equal(26.6f, camera.eulerAngles.x, 0);
	}

	[Fact]
	public void WheelsSpinOnlyWhileTheirCarIsDriven()
	{
		StartLevel(2);
		Assert.Equal(0, Get("Wheel2").transform.eulerAngles.x);
		Play("move Car1 10 0 30");
		// Wheel2 belongs to Car2, which takes over once Car1 is parked; it has turned to 15
		// degrees by the end of that move's single frame.
		Assert.Equal(15, Get("Wheel2").transform.eulerAngles.x, 2);
	}

	[Fact]
	public void PathGizmosLinkConsecutiveWaypoints()
	{
		Play("load 3", "gizmos");
		// Four waypoints give three lines between neighbours, and none starts at the Path object
		// at the origin.
		Assert.Equal(3, Lines("gizmo line"));
		Assert.Equal(1, Lines("gizmo line (0.0, 0.0, 60.0) to (60.0, 0.0, 60.0)"));
		Assert.Equal(0, Lines("gizmo line (0.0, 0.0, 0.0)"));
	}

	[Fact]
	public void UtilsScaleTheLayoutToTheScreenAndReadBack()
	{
		// Each expected value is the input times 1.6 or 1.5, the stub's 1280 by 720 screen over
		// 800 by 480.
		Assert.Equal(640, Utils.getX(400));
		Assert.Equal(360, Utils.getY(240));
		Assert.Equal(640, Utils.percX(400));
		Assert.Equal(360, Utils.percY(240));
		Player.Press(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
		// Frame clears pressed keys at its end, so a press lasts one frame.
		Player.Frame();
		Assert.False(new Utils().isBackKeyPressed());
	}

	[Theory]
	[InlineData(2, "Drive and Park Vehicle one by one on the Train.")]
	[InlineData(3, "Start Train and Diliver Vehicles on their Destinations")]
	[InlineData(4, "Now Diliver Vehicles on Their Destinations one by one")]
	[InlineData(1, null)]
	public void HelpTextFollowsTheLevelGroup(int level, string help)
	{
		Play($"load {level}", "wait 2.5");
		Assert.Equal(help, TextOf("helpText"));
	}

	[Fact]
	public void OnlyOneDialogOpens()
	{
		StartLevel(2);
		// Once the success dialog is open, the failed and paused dialogs stay hidden.
		Play("click Dialog_Successed", "click Dialog_Failed", "click Btn_Paused");
		Assert.True(Shown("dia_success"));
		Assert.False(Shown("dia_failed") || Shown("dia_paused"));
	}

	[Fact]
	public void CountdownStopsWhilePausedAndFailsOnce()
	{
		StartLevel(2);
		Play("click Btn_Paused", "wait 5");
		Assert.True(Shown("dia_paused"));
		// Pausing right after the start keeps the clock at 59 through the 5 paused seconds.
		Assert.Equal("59", TextOf("timeText"));
		// After resuming, 58 more seconds leave the level just short of failing; 2 more fail it,
		// with a single interstitial.
		Play("click Btn_Resume", "wait 58");
		Assert.False(Shown("dia_paused") || Shown("dia_failed"));
		Play("wait 2");
		Assert.True(Shown("dia_failed"));
		Assert.Equal(1, Lines("AdMob interstitial"));
	}

	[Fact]
	public void UnlockedLevelsOnlyRise()
	{
		PlayerPrefs.SetInt("unlockedLevels", 5);
		StartLevel(2);
		Play("click Dialog_Successed");
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
		StartLevel(8);
		Play("click Dialog_Successed");
		// Level 8 records 7 unlocked, while level 2 cannot lower the stored 5.
		Assert.Equal(7, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void AdsGoAdMobTwiceThenUnity()
	{
		foreach (var level in new[] { 2, 3, 4, 5 })
		{
			StartLevel(level);
			Play("click Dialog_Failed");
		}
		var ads = output.ToString().Split('\n').Where(l => l.Contains("AdMob") || l.Contains("ad shown"));
		Assert.Equal(new[] { "AdMob", "AdMob", "Unity", "AdMob" }, ads.Select(l => l.Contains("AdMob") ? "AdMob" : "Unity"));
	}

	[Fact]
	public void ScoreGrowsByAHundredMoreEachTimeAndShowsUnder20000()
	{
		StartLevel(2);
		// Each ScoreCal click adds 100 more than the last: 100, then 200, then 300, for totals of
		// 100, 300 and 600.
		Assert.Equal(new[] { 100, 300, 600 }, Enumerable.Range(0, 3).Select(_ =>
		{
			Play("click ScoreCal");
			return PlayerPrefs.GetInt("totalScore");
		}));
		Assert.Equal("600", TextOf("totalScore"));
		PlayerPrefs.SetInt("totalScore", 20000);
		Play("wait 1");
		// Once the stored total reaches 20000, scoreText2 keeps showing 600.
		Assert.Equal("600", TextOf("scoreText2"));
	}

	[Fact]
	public void BusStopCountsOnlyWhileTheLevelRunsAndLeavingCancelsIt()
	{
		Play("load 1", "move Bus 0 0 20", "wait 4");
		var passenger = Get("Passenger1").transform;
		// Counting needs the level running: leaving the stop after 2 seconds resets the timer,
		// then 1 second, a 2-second pause and 1 more second stay under Counter's 3, so the
		// passenger moves only after 1.1 further seconds.
		Play("click ButtonStart", "wait 2", "move Bus 0 0 0", "wait 2", "move Bus 0 0 20", "wait 1", "click Btn_Paused", "wait 2", "click Btn_Resume", "wait 1");
		Assert.Equal(6, passenger.position.x);
		Play("wait 1.1");
		Assert.True(passenger.position.x < 6);
	}

	[Fact]
	public void TrainMovesOnlyWhileTheLevelRunsAndToggles()
	{
		Play("load 3", "click Btn_TrainStart", "wait 1");
		var train = Get("Train").transform;
		Assert.Equal(0, train.position.z);
		Play("click ButtonStart", "wait 1");
		// One running second, 50 frames, carries the train about 25.5 units; toggling
		// Btn_TrainStart then stops it, so it ends near 26 after another second.
		Assert.Equal(25.5f, train.position.z, 1);
		Play("click Btn_Paused", "wait 1");
		Assert.Equal(25.5f, train.position.z, 1);
		Play("click Btn_Resume", "click Btn_TrainStart", "wait 1");
		Assert.Equal(26, train.position.z, 1);
	}
}

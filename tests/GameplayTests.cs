/*
 * End-to-end tests drive the gameplay scene through text commands passed to Play.Run, such as
 * load, wait, tap, enter, exit, hit and tilt. They then check which objects are active, what
 * texts, fills, sounds and saved preferences show, and what ad calls appear in the returned
 * output. The Gameplay helpers store the level, mode and truck choices in static fields before
 * loading scene 5, and wrap the lookups the assertions repeat. Many checks depend on timing
 * windows, such as a dialog that is absent after 1.9 seconds of waiting and present after 2.1.
 */
using EVP;
using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The gameplay scene, entered by `load 5` with the level and truck chosen beforehand.</summary>
static class Gameplay
{
	/// <summary>
	/// Launches the game with ads ready or not, stores the level, free mode and truck, then loads
	/// scene 5 and waits 0.6 seconds. It returns the command output so callers can search it for ad
	/// calls. Every argument is written on each call, so a choice made by an earlier test does not
	/// carry over.
	/// </summary>
	public static string Level(int level = 1, bool free = false, bool adsReady = false, int truck = 0)
	{
		Play.Launch(adsReady);
		LevelSelectionSceneScriptLatest.levelselected = level;
		ModeSelection.isFreeMode = free;
		TruckSelection.selected_truck = truck;
		return Play.Run("load 5", "wait 0.6");
	}

	/// <summary>
	/// Enters bays prefix1 through prefix10 in order, enough to fill the parking bar, since each
	/// bay adds 0.1 to the fill.
	/// </summary>
	public static string Park(string prefix)
	{
		string output = "";
		for (int i = 1; i <= 10; i++) output += Play.Run("enter Truck0 " + prefix + i);
		return output;
	}

	/// <summary>
	/// After both civilians enter, the tests expect them to be gone and the luggage to be shown.
	/// </summary>
	public static string Board() { return Play.Run("enter Truck0 Civilian1", "enter Truck0 Civilian2"); }

	public static Transform Truck { get { return Play.Find("Truck0").transform; } }
	public static Rigidbody Body { get { return Play.Get<Rigidbody>("Truck0"); } }
	public static float Fill(string name) { return Play.Get<Image>(name).fillAmount; }
	/// <summary>
	/// Gives the name of the last one-shot clip on that object's AudioSource, or null if none has
	/// played, so tests can check that a sound did not fire.
	/// </summary>
	public static string Sound(string name) { AudioClip c = Play.Get<AudioSource>(name).lastOneShot; return c == null ? null : c.name; }
	public static string Text(string name) { return Play.Get<Text>(name).text; }
	public static VehicleCameraController Camera { get { return Play.Get<VehicleCameraController>("Main Camera"); } }
}

public class LevelStartTests
{
	[Fact]
	public void TheChosenLevelAndTruckStartAtTruckPosWithCameraControlsTimerAndBanner()
	{
		Play.Launch(true);
		PlayerPrefs.SetInt("sound", 1);
		LevelSelectionSceneScriptLatest.levelselected = 3;
		TruckSelection.selected_truck = 2;
		string output = Play.Run("load 5", "wait 0.6");
		Assert.True(Play.Active("Level3") && !Play.Active("Level1"));
		Assert.True(Play.Active("Truck2") && !Play.Active("Truck0"));
		// Positions are compared as ToString text, which keeps at most two decimals, so small
		// float error from the parent transforms does not fail the test.
		Assert.Equal(Play.Find("truckPos").transform.position.ToString(), Play.Find("Truck2").transform.position.ToString());
		Assert.Equal("Truck2", Gameplay.Camera.target.gameObject.name);
		// Steering is the scheme used when no choice is saved. The pause-dialog tests show the
		// saved codes: 1 for tilt, 2 for buttons and 3 for steering.
		Assert.True(Play.Active("SteeringControls") && !Play.Active("TiltControls"));
		Assert.Equal("08:39", Gameplay.Text("TimerText"));
		Assert.Contains("ConsoliAds.HideBanner()", output);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPaused);
	}

	[Fact]
	public void TheRestartPathReadsTheSavedLevelAndTheFreshPathTheSelection()
	{
		Gameplay.Level(3);
		// The saved level is one below the level's number. With 5 saved, the restart opens Level6,
		// and a fresh load of level 3 saves 2.
		PlayerPrefs.SetInt("currentLevel", 5);
		Play.Run("tap GameController restartButtonPause");
		Assert.True(Play.Active("Level6") && !Play.Active("Level3"));
		Play.Run("load 5");
		Assert.True(Play.Active("Level3"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
	}
}

public class DrivingTests
{
	[Fact]
	public void AccelerateMovesTheTruckSteeringTurnsItAndReleaseLetsGo()
	{
		Gameplay.Level();
		// An argument of 1 presses the accelerator. In the brake test, -1 on the same control
		// brakes and then reverses.
		Play.Run("tap controls accelerationDown 1", "wait 2");
		Assert.True(Gameplay.Truck.position.z > 10);
		Assert.True(int.Parse(Gameplay.Text("SpeedText")) >= 15);
		Play.Run("tap controls steerInputDown 1", "wait 1", "tap controls steerInputUp 1");
		float heading = Gameplay.Truck.rotation.eulerAngles.y;
		Assert.InRange(heading, 10, 90);
		Assert.True(Gameplay.Truck.position.x > 1000);
		Play.Run("tap controls accelerationUp 1", "wait 1");
		// Releasing the steering input leaves the heading unchanged, so the truck turns only while
		// the input is held. Releasing the throttle still leaves a speed of 20 to 30 one second
		// later.
		Assert.Equal(heading, Gameplay.Truck.rotation.eulerAngles.y);
		Assert.InRange(Gameplay.Body.velocity.magnitude, 20, 30);
	}

	[Fact]
	public void BrakePlaysItsSoundOnlyOverSpeedFifteenThenReverses()
	{
		Gameplay.Level();
		Play.Run("tap controls accelerationDown 1", "wait 1", "tap controls accelerationDown -1");
		// One second of throttle stays at or below speed 15, so braking plays no sound. After two
		// more seconds of throttle the speed is past 15 and the brake clip plays.
		Assert.Null(Gameplay.Sound("controls"));
		Play.Run("tap controls accelerationDown 1", "wait 2", "tap controls accelerationDown -1");
		Assert.Equal("brake", Gameplay.Sound("controls"));
		Play.Run("wait 3");
		// Three seconds after -1 the truck moves backwards, with a velocity along its own forward
		// axis below -1.
		Assert.True(Vector3.Dot(Gameplay.Body.velocity, Gameplay.Truck.forward) < -1);
	}

	[Fact]
	public void ResetLiftsTheTruckByThreeAndClearsItsRoll()
	{
		Gameplay.Level();
		Gameplay.Truck.rotation = Quaternion.Euler(10, 30, 45);
		// Starting from pitch 10, yaw 30 and roll 45, the reset keeps pitch and yaw, zeroes the
		// roll and sets the height to 3.
		Play.Run("tap controls resetTruckPosition");
		Assert.Equal(3, Gameplay.Truck.position.y, 3);
		Assert.Equal(new Vector3(10, 30, 0).ToString(), Gameplay.Truck.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void TiltSteersOnlyUnderTheTiltScheme()
	{
		Gameplay.Level();
		// A tilt of 1 under the default steering scheme leaves the heading at 0, even while the
		// truck is moving.
		Play.Run("tilt 1", "tap controls accelerationDown 1", "wait 2");
		Assert.Equal(0, Gameplay.Truck.rotation.eulerAngles.y);
		Play.Run("tap GameController pauseButtonClick", "tap controls tiltControls 0", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("controls"));
		Assert.True(Play.Active("TiltControls") && !Play.Active("SteeringControls"));
		Assert.True(Gameplay.Truck.rotation.eulerAngles.y > 10);
	}

	[Fact]
	public void ThePauseDialogsSchemeButtonsSwitchSchemesAndResume()
	{
		Gameplay.Level();
		Play.Run("tap GameController pauseButtonClick", "tap controls buttonControls 0");
		Assert.Equal(2, PlayerPrefs.GetInt("controls"));
		Assert.True(Play.Active("ButtonControls") && !Play.Active("SteeringControls"));
		// A scheme button also closes the pause dialog and sets the time scale back to 1, so no
		// resume tap is needed.
		Assert.False(Play.Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Play.Run("tap GameController pauseButtonClick", "tap controls steeringControls 0");
		Assert.Equal(3, PlayerPrefs.GetInt("controls"));
		Assert.True(Play.Active("SteeringControls") && !Play.Active("ButtonControls"));
	}
}

public class TimerTests
{
	[Fact]
	public void CountsDownAndAtZeroShowsTimeUpWhereAVideoGivesSixtySeconds()
	{
		Gameplay.Level(1, adsReady: true);
		PlayerPrefs.SetInt("Score", 700);
		// Score is set to 700 before time runs out so that the time-up dialog can be seen to show
		// it. The game-over dialog shows currentCash instead.
		Play.Run("wait 0.5");
		Assert.Equal("05:48", Gameplay.Text("TimerText"));
		// Forcing the remaining time to 0.1 seconds makes the countdown reach zero during the next
		// 1.2-second wait.
		Play.Get<TimeSystem>("TimeSystem").time = 0.1f;
		Play.Run("wait 1.2");
		Assert.True(Play.Active("GameDialog") && Play.Active("VideoButton"));
		Assert.Equal("timesUp", Play.Get<Image>("GameDialog").sprite.name);
		Assert.Equal("700", Gameplay.Text("MoneyText"));
		Assert.Equal("00:02", Gameplay.Text("TimeText"));
		Assert.Equal(0, Time.timeScale);
		// The video grants sixty seconds: one second after the tap, the timer reads 00:59.
		Play.Run("tap GameController Watch", "wait 1");
		Assert.False(Play.Active("GameDialog"));
		Assert.Equal("00:59", Gameplay.Text("TimerText"));
	}

	[Fact]
	public void TheTimeUpDialogWaitsInScaledTime()
	{
		Gameplay.Level();
		Play.Get<TimeSystem>("TimeSystem").time = 0.1f;
		// Three seconds of waiting while paused do not bring up the time-up dialog, but one second
		// after resuming does, so its delay runs on scaled time.
		Play.Run("wait 0.2", "tap GameController pauseButtonClick", "wait 3");
		Assert.False(Play.Active("GameDialog"));
		Play.Run("tap GameController resumeButton", "wait 1");
		Assert.True(Play.Active("GameDialog"));
	}
}

public class PauseAndMissionTests
{
	[Fact]
	public void PauseStopsTimeAndAudioResumeUndoesRestartReloadsAndMenuLeaves()
	{
		// With ads ready, pausing asks for interstitial 3. The outputs of loading and pausing are
		// joined before the search.
		string output = Gameplay.Level(2, adsReady: true) + Play.Run("tap GameController pauseButtonClick");
		Assert.Contains("ConsoliAds.ShowInterstitial(3)", output);
		Assert.True(Play.Active("PauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPaused);
		Play.Run("tap GameController resumeButton");
		Assert.False(Play.Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPlaying);
		// Engine.Loads counts scene loads. A restart from the pause dialog adds exactly one and
		// brings back the same level at normal speed.
		int loads = Engine.Loads;
		Play.Run("tap GameController pauseButtonClick", "tap GameController restartButtonPause");
		Assert.Equal(loads + 1, Engine.Loads);
		Assert.True(Play.Active("Level2"));
		Assert.Equal(1, Time.timeScale);
		Play.Run("tap GameController pauseButtonClick", "tap GameController menuPauseDialogue");
		Assert.Equal(1, Engine.LoadedLevel);
	}

	[Fact]
	public void AMissionDialogStopsTimeUntilOk()
	{
		Gameplay.Level();
		// ShowDialoge 2 shows the mission2 sprite, hides the pause button and stops time. The OK
		// button undoes all three.
		Play.Run("tap GameController ShowDialoge 2");
		Assert.True(Play.Active("MissionDialog") && !Play.Active("PauseButton"));
		Assert.Equal("mission2", Play.Get<Image>("MissionDialog").sprite.name);
		Assert.Equal(0, Time.timeScale);
		Play.Run("tap GameController missionOkButton");
		Assert.True(!Play.Active("MissionDialog") && Play.Active("PauseButton"));
		Assert.Equal(1, Time.timeScale);
	}
}

public class ParkingTests
{
	[Fact]
	public void EachBayFillsTheBarByATenthAndLeavingTakesItBack()
	{
		Gameplay.Level();
		Play.Run("enter Truck0 MainParking", "enter Truck0 Bay1", "enter Truck0 Bay2");
		Assert.True(Play.Active("ParkingBar"));
		// Fills are compared to four decimals because sums of 0.1 steps carry float error.
		Assert.Equal(0.2f, Gameplay.Fill("ParkingFill"), 4);
		Play.Run("exit Truck0 Bay1");
		Assert.Equal(0.1f, Gameplay.Fill("ParkingFill"), 4);
		Play.Run("enter Truck0 Bay1");
		Assert.Equal(0.2f, Gameplay.Fill("ParkingFill"), 4);
	}

	[Fact]
	public void ABayDoesNotCountAtSpeedTenOrMore()
	{
		Gameplay.Level();
		// A second and a half of throttle brings the speed to 10 or more, so entering Bay1 adds
		// nothing and the bay keeps its parking tag.
		Play.Run("enter Truck0 MainParking", "tap controls accelerationDown 1", "wait 1.5", "enter Truck0 Bay1");
		Assert.Equal(0, Gameplay.Fill("ParkingFill"));
		Assert.Equal("parking", Play.Find("Bay1").tag);
	}

	[Fact]
	public void AFullBarStopsTheTruckTheCiviliansWalkAndBoardAndTheFinishCompletesTheLevel()
	{
		Gameplay.Level(2);
		Play.Run("enter Truck0 MainParking");
		// Ten bays fill the bar: the truck becomes kinematic, the controls and parking bar hide,
		// and the civilians start walking.
		Gameplay.Park("Bay");
		Assert.True(Gameplay.Body.isKinematic);
		Assert.Equal("walk", Play.Get<Animation>("Civilian1").playing);
		Assert.False(Play.Active("controls") || Play.Active("CivilianParking") || Play.Active("ParkingBar"));
		Assert.True(Play.Active("FinalParking"));
		Vector3 start = Play.Find("Civilian2").transform.position;
		Play.Run("wait 1");
		Assert.True((Play.Find("Civilian2").transform.position - start).magnitude > 0.9f);
		Gameplay.Board();
		Assert.True(Play.Active("Luggage") && Play.Active("controls"));
		Assert.False(Gameplay.Body.isKinematic || Play.Active("Civilian1") || Play.Active("Civilian2"));
		// Level 2 does not end at boarding. No dialog appears until CivilianEnd and the ten Finish
		// bays have been entered.
		Play.Run("wait 3");
		Assert.False(Play.Active("GameDialog"));
		Play.Run("enter Truck0 CivilianEnd");
		Gameplay.Park("Finish");
		Assert.True(Gameplay.Body.isKinematic);
		Play.Run("wait 2");
		Assert.Equal("levelComplete", Play.Get<Image>("GameDialog").sprite.name);
	}
}

public class LevelCompleteTests
{
	[Fact]
	public void BoardingCompletesTheFirstLevelWithItsBonusAReplayOpensNoLevelAndNextPlaysTheSecond()
	{
		// Level 1 ends at boarding. Its interstitial 4 call comes from that step, and the dialog
		// is still absent 1.9 seconds later but shown by 2.1.
		string output = Gameplay.Level(1, adsReady: true);
		Play.Run("enter Truck0 MainParking");
		Gameplay.Park("Bay");
		output += Gameplay.Board() + Play.Run("wait 1.9");
		Assert.Contains("ConsoliAds.ShowInterstitial(4)", output);
		Assert.False(Play.Active("GameDialog"));
		Play.Run("wait 0.2");
		Assert.True(Play.Active("GameDialog") && Play.Active("NextButton"));
		Assert.Equal("10000", Gameplay.Text("MoneyText"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Play.Run("tap GameController restartButtonClickTaskComplete", "wait 0.6", "enter Truck0 MainParking");
		Gameplay.Park("Bay");
		Gameplay.Board();
		Play.Run("wait 2.1");
		// Replaying an already completed level leaves the saved levels count at 1 instead of
		// raising it.
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Play.Run("tap GameController nextClickTaskComplete", "wait 0.6");
		Assert.True(Play.Active("Level2") && !Play.Active("Level1"));
		Play.Run("enter Truck0 MainParking");
		Gameplay.Park("Bay");
		Gameplay.Board();
		Play.Run("enter Truck0 CivilianEnd");
		Gameplay.Park("Finish");
		Play.Run("wait 2.1");
		Assert.Equal(40000, PlayerPrefs.GetInt("Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
	}

	[Fact]
	public void TheTenthLevelOffersNextToTheEleventhWhichEndsTheGame()
	{
		Gameplay.Level(10);
		// GameOverMessage(2) is called directly to end the level without driving it. At level 10
		// the game-end dialog offers Next; at level 11 it does not.
		Play.Get<GameController>("GameController").GameOverMessage(2);
		Play.Run("wait 2.1");
		Assert.True(Play.Active("GameEndDialog") && Play.Active("NextButton") && !Play.Active("GameDialog"));
		Play.Run("tap GameController nextClickTaskComplete", "wait 0.6");
		Assert.True(Play.Active("Level11"));
		Assert.Equal("11:39", Gameplay.Text("TimerText"));
		Play.Get<GameController>("GameController").GameOverMessage(2);
		Play.Run("wait 2.1");
		Assert.True(Play.Active("GameEndDialog") && !Play.Active("NextButton"));
	}
}

public class ObstacleTests
{
	[Fact]
	public void TheNearestHurdleAheadGetsABodyThenTheDrumBehindIt()
	{
		Gameplay.Level();
		// The hurdle is given its body at level start, with tag usedHurdle and mass 5500. The drum
		// behind it gets mass 1500 only after 2.5 seconds of driving.
		Assert.Equal("usedHurdle", Play.Find("Hurdle").tag);
		Assert.Equal(5500, Play.Get<Rigidbody>("Hurdle").mass);
		Assert.Equal("drum", Play.Find("Drum").tag);
		Play.Run("tap controls accelerationDown 1", "wait 2.5");
		Assert.Equal("usedDrum", Play.Find("Drum").tag);
		Assert.Equal(1500, Play.Get<Rigidbody>("Drum").mass);
	}

	[Fact]
	public void TwentyHitsEmptyThePowerBarAndFailTheLevelOnce()
	{
		string output = Gameplay.Level(adsReady: true);
		// Nineteen hits leave 0.05 of the power bar and cause no failure. The twentieth empties
		// the bar and fails the level.
		for (int i = 0; i < 19; i++) output += Play.Run("hit Truck0 Hurdle");
		Assert.Equal(0.05f, Gameplay.Fill("truckPower"), 4);
		Assert.DoesNotContain("ShowInterstitial(4)", output);
		PlayerPrefs.SetInt("currentCash", 1234);
		output = Play.Run("hit Truck0 Hurdle", "wait 1");
		// Splitting on the call text gives one more piece than there are matches, so Length - 1
		// counts the calls; the extra wait must not add a second one.
		Assert.Equal(1, output.Split("ShowInterstitial(4)").Length - 1);
		Assert.True(Gameplay.Body.isKinematic);
		Assert.Equal("gameOver", Play.Get<Image>("GameDialog").sprite.name);
		Assert.Equal("1234", Gameplay.Text("MoneyText"));
	}

	[Fact]
	public void FreeModeHasNoPowerDrain()
	{
		Gameplay.Level(free: true);
		// In free mode, twenty hits, enough to fail a normal level, leave the bar full.
		for (int i = 0; i < 20; i++) Play.Run("hit Truck0 Hurdle");
		Play.Run("wait 1.5");
		Assert.Equal(1, Gameplay.Fill("truckPower"));
		Assert.False(Play.Active("GameDialog"));
	}

	[Fact]
	public void ACrashOverSpeedTwentyPlaysTheCrashSound()
	{
		Gameplay.Level();
		// After two seconds of throttle the speed is not past 20, so the first hit is silent.
		// After 3.5 seconds the hit plays collapse on the camera.
		Play.Run("tap controls accelerationDown 1", "wait 2", "hit Truck0 Drum");
		Assert.Null(Gameplay.Sound("Main Camera"));
		Play.Run("wait 1.5", "hit Truck0 Drum");
		Assert.Equal("collapse", Gameplay.Sound("Main Camera"));
	}

	[Fact]
	public void WaterAndMudSlowTheTruckUnmuteTheirSoundAndSprayAboveSpeedFour()
	{
		Gameplay.Level();
		Play.Run("tap controls accelerationDown 1", "wait 2");
		float dry = Gameplay.Body.velocity.magnitude;
		// The level is reloaded so the water run starts from the same state as the dry run it is
		// compared with.
		Play.Run("load 5", "wait 0.6", "enter Truck0 Water", "tap controls accelerationDown 1", "wait 2");
		// Water sets drag to 0.09 and mud to 0.06, and leaving either sets it back to 0.01. The
		// spray objects show only above speed 4.
		Assert.Equal(0.09f, Gameplay.Body.drag);
		Assert.True(Play.Active("SurfaceSplash") && Play.Active("Font"));
		Assert.False(Play.Get<AudioSource>("Water").mute);
		Assert.True(Gameplay.Body.velocity.magnitude < dry);
		Play.Run("exit Truck0 Water");
		Assert.True(Play.Get<AudioSource>("Water").mute);
		Assert.False(Play.Active("SurfaceSplash") || Play.Active("Font"));
		Play.Run("enter Truck0 Mud");
		Assert.Equal(0.06f, Gameplay.Body.drag);
		Assert.True(Play.Active("mudParticles"));
		Assert.False(Play.Get<AudioSource>("Mud").mute);
		Play.Run("exit Truck0 Mud");
		Assert.False(Play.Active("mudParticles"));
		Assert.Equal(0.01f, Gameplay.Body.drag);
	}

	[Fact]
	public void TheViewZonesSwitchTheCameraAndAPieceLeftBehindFallsWithASound()
	{
		Gameplay.Level();
		Play.Run("enter Truck0 RightView");
		Assert.Equal("SideRightView", Gameplay.Camera.target.gameObject.name);
		Play.Run("enter Truck0 BackView");
		Assert.Equal("RearView", Gameplay.Camera.target.gameObject.name);
		Play.Run("enter Truck0 LeftView");
		Assert.Equal("SideLeftView", Gameplay.Camera.target.gameObject.name);
		// Leaving the Piece zone gives Piece a Rigidbody and plays collapse on the truck.
		Play.Run("exit Truck0 Piece");
		Assert.NotNull(Play.Get<Rigidbody>("Piece"));
		Assert.Equal("collapse", Gameplay.Sound("Truck0"));
	}
}

public class WaterAndWeatherTests
{
	[Fact]
	public void SinkingLowersTheCameraAndDrainsPowerUntilTheLevelFailsComingOutRestores()
	{
		Gameplay.Level();
		// One second under water lowers the camera to height 2 and distance 9, turns on fog,
		// particles and the warning, and drains power to about 0.97. Leaving restores height 4 and
		// distance 15.
		Play.Run("enter Truck0 UnderWater", "wait 1");
		Assert.Equal(2, Gameplay.Camera.smoothFollowSettings.height);
		Assert.Equal(9, Gameplay.Camera.smoothFollowSettings.distance);
		Assert.True(RenderSettings.fog && Play.Active("waterParticles") && Play.Active("warningImage"));
		Assert.Equal(0.97f, Gameplay.Fill("truckPower"), 2);
		Play.Run("exit Truck0 UnderWater");
		Assert.Equal(4, Gameplay.Camera.smoothFollowSettings.height);
		Assert.Equal(15, Gameplay.Camera.smoothFollowSettings.distance);
		Assert.False(RenderSettings.fog || Play.Active("waterParticles") || Play.Active("warningImage"));
		// A fill of 0.01 lets the drain empty the bar within 1.5 seconds, which fails the level
		// and hides the warning.
		Play.Get<Image>("truckPower").fillAmount = 0.01f;
		Play.Run("enter Truck0 UnderWater", "wait 1.5");
		Assert.Equal("gameOver", Play.Get<Image>("GameDialog").sprite.name);
		Assert.False(Play.Active("warningImage"));
	}

	[Fact]
	public void EachCameraTapMovesToTheNextOfFourViewpointsThenWraps()
	{
		Gameplay.Level();
		// Four taps visit the four viewpoints, and the fifth wraps back to the first.
		string[] views = { "SideLeftView", "SideRightView", "FrontView", "RearView", "SideLeftView" };
		foreach (string view in views)
		{
			Play.Run("tap Main Camera changeCamera");
			Assert.Equal(view, Gameplay.Camera.target.gameObject.name);
		}
	}

	[Fact]
	public void TheRainZoneLowersTheSunAndRaisesTheRainAndTheEndZoneStopsIt()
	{
		Gameplay.Level();
		// Two seconds in the rain zone raise the rain intensity to 0.5 and bring the sun's pitch
		// to between 0 and 1 degree.
		Play.Run("enter Truck0 RainZone", "wait 2");
		Assert.Equal(0.5f, Play.Get<RainScript>("Rain").RainIntensity, 3);
		Assert.InRange(Play.Find("Sun").transform.localRotation.eulerAngles.x, 0, 1);
		Play.Run("enter Truck0 RainEnd");
		Assert.Equal(0, Play.Get<RainScript>("Rain").RainIntensity);
	}

	[Fact]
	public void WaterAndMudScrollWithTimeAndWaterDestroysAPieceThatFallsIn()
	{
		Gameplay.Level();
		Play.Run("wait 1");
		// Both surfaces' texture offsets follow Time.time, checked to three decimals.
		Assert.Equal(Time.time, Play.Get<Renderer>("WaterSurface").material.mainTextureOffset.x, 3);
		Assert.Equal(Time.time, Play.Get<Renderer>("MudSurface").material.mainTextureOffset.x, 3);
		Play.Run("enter WaterSurface Piece");
		// The contact destroys the piece, so GameObject.Find, which only returns active objects,
		// gives null.
		Assert.Null(GameObject.Find("Piece"));
	}

	[Fact]
	public void APieceThatHitsSomethingPlaysItsSoundOnTheCamera()
	{
		Gameplay.Level();
		Play.Run("hit Piece Hurdle");
		// The falling clip plays on the camera's source, not on the piece.
		Assert.Equal("falling", Gameplay.Sound("Main Camera"));
	}
}

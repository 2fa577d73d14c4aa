using EVP;
using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The gameplay scene, entered by `load 5` with the level and truck chosen beforehand.</summary>
static class Gameplay
{
	public static string Level(int level = 1, bool free = false, bool adsReady = false, int truck = 0)
	{
		Play.Launch(adsReady);
		LevelSelectionSceneScriptLatest.levelselected = level;
		ModeSelection.isFreeMode = free;
		TruckSelection.selected_truck = truck;
		return Play.Run("load 5", "wait 0.6");
	}

	public static string Park(string prefix)
	{
		string output = "";
		for (int i = 1; i <= 10; i++) output += Play.Run("enter Truck0 " + prefix + i);
		return output;
	}

	public static string Board() { return Play.Run("enter Truck0 Civilian1", "enter Truck0 Civilian2"); }

	public static Transform Truck { get { return Play.Find("Truck0").transform; } }
	public static Rigidbody Body { get { return Play.Get<Rigidbody>("Truck0"); } }
	public static float Fill(string name) { return Play.Get<Image>(name).fillAmount; }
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
		Assert.Equal(Play.Find("truckPos").transform.position.ToString(), Play.Find("Truck2").transform.position.ToString());
		Assert.Equal("Truck2", Gameplay.Camera.target.gameObject.name);
		Assert.True(Play.Active("SteeringControls") && !Play.Active("TiltControls"));
		Assert.Equal("08:39", Gameplay.Text("TimerText"));
		Assert.Contains("ConsoliAds.HideBanner()", output);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPaused);
	}

	[Fact]
	public void TheRestartPathReadsTheSavedLevelAndTheFreshPathTheSelection()
	{
		Gameplay.Level(3);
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
		Play.Run("tap controls accelerationDown 1", "wait 2");
		Assert.True(Gameplay.Truck.position.z > 10);
		Assert.True(int.Parse(Gameplay.Text("SpeedText")) >= 15);
		Play.Run("tap controls steerInputDown 1", "wait 1", "tap controls steerInputUp 1");
		float heading = Gameplay.Truck.rotation.eulerAngles.y;
		Assert.InRange(heading, 10, 90);
		Assert.True(Gameplay.Truck.position.x > 1000);
		Play.Run("tap controls accelerationUp 1", "wait 1");
		Assert.Equal(heading, Gameplay.Truck.rotation.eulerAngles.y);
		Assert.InRange(Gameplay.Body.velocity.magnitude, 20, 30);
	}

	[Fact]
	public void BrakePlaysItsSoundOnlyOverSpeedFifteenThenReverses()
	{
		Gameplay.Level();
		Play.Run("tap controls accelerationDown 1", "wait 1", "tap controls accelerationDown -1");
		Assert.Null(Gameplay.Sound("controls"));
		Play.Run("tap controls accelerationDown 1", "wait 2", "tap controls accelerationDown -1");
		Assert.Equal("brake", Gameplay.Sound("controls"));
		Play.Run("wait 3");
		Assert.True(Vector3.Dot(Gameplay.Body.velocity, Gameplay.Truck.forward) < -1);
	}

	[Fact]
	public void ResetLiftsTheTruckByThreeAndClearsItsRoll()
	{
		Gameplay.Level();
		Gameplay.Truck.rotation = Quaternion.Euler(10, 30, 45);
		Play.Run("tap controls resetTruckPosition");
		Assert.Equal(3, Gameplay.Truck.position.y, 3);
		Assert.Equal(new Vector3(10, 30, 0).ToString(), Gameplay.Truck.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void TiltSteersOnlyUnderTheTiltScheme()
	{
		Gameplay.Level();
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
		Play.Run("wait 0.5");
		Assert.Equal("05:48", Gameplay.Text("TimerText"));
		Play.Get<TimeSystem>("TimeSystem").time = 0.1f;
		Play.Run("wait 1.2");
		Assert.True(Play.Active("GameDialog") && Play.Active("VideoButton"));
		Assert.Equal("timesUp", Play.Get<Image>("GameDialog").sprite.name);
		Assert.Equal("700", Gameplay.Text("MoneyText"));
		Assert.Equal("00:02", Gameplay.Text("TimeText"));
		Assert.Equal(0, Time.timeScale);
		Play.Run("tap GameController Watch", "wait 1");
		Assert.False(Play.Active("GameDialog"));
		Assert.Equal("00:59", Gameplay.Text("TimerText"));
	}

	[Fact]
	public void TheTimeUpDialogWaitsInScaledTime()
	{
		Gameplay.Level();
		Play.Get<TimeSystem>("TimeSystem").time = 0.1f;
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
		string output = Gameplay.Level(2, adsReady: true) + Play.Run("tap GameController pauseButtonClick");
		Assert.Contains("ConsoliAds.ShowInterstitial(3)", output);
		Assert.True(Play.Active("PauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPaused);
		Play.Run("tap GameController resumeButton");
		Assert.False(Play.Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPlaying);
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
		Play.Run("tap GameController ShowDialoge 2");
		Assert.True(Play.Active("MissionDialog") && !Play.Active("PauseButton"));
		Assert.Equal("mission2", Play.Get<Image>("MissionDialog").sprite.name);
		Assert.Equal(0, Time.timeScale);
		Play.Run("tap GameController missionOkButton");
		Assert.True(!Play.Active("MissionDialog") && Play.Active("PauseButton"));
		Assert.Equal(1, Time.timeScale);
	}
}

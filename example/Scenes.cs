// The scenes by build index, built as the editor would lay them out: objects named as the scripts
// look them up, public fields wired, blank placeholder sprites and clips.
using DigitalRuby.RainMaker;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Scenes
{
	/// <summary>
	/// This is the number of levels Gameplay builds (Level1 to Level11), not the number of scenes.
	/// </summary>
	public const int Levels = 11;

	public static void Register()
	{
		// These are the build indexes the scripts load by. Host.Start loads 0 first.
		Engine.RegisterScene(0, Consent);
		Engine.RegisterScene(1, MainMenu);
		Engine.RegisterScene(2, ModeSelect);
		Engine.RegisterScene(3, TruckSelect);
		Engine.RegisterScene(4, LevelSelect);
		Engine.RegisterScene(5, Gameplay);
		Engine.RegisterScene(6, CarSelect);
		Engine.RegisterScene(7, VehicleSelect);
	}

	static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, 0, z);
		if (tag != null) go.tag = tag;
		// This runs after parent, position and tag are set, so Engine.Refresh sees the finished
		// object. Passing true does nothing, since objects start active.
		go.SetActive(active);
		return go;
	}

	/// <summary>An object the truck can touch: a point collider at its position.</summary>
	static GameObject Zone(string name, GameObject parent, string tag, float x, float z, bool active = true)
	{
		GameObject go = Go(name, parent, active, tag, x, z);
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// Names count up from prefix+from. For example, Row("Lock", 3, locks, true, 1) gives Lock1 to
	/// Lock3. Rows start inactive by default.
	/// </summary>
	static GameObject[] Row(string prefix, int count, GameObject parent = null, bool active = false, int from = 0)
	{
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++) row[i] = Go(prefix + (i + from), parent, active);
		return row;
	}

	static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Go(name, parent, active).AddComponent<T>();
	}

	/// <summary>A script on its own object, beside the AudioSource it plays its sounds on.</summary>
	static T Scripted<T>(string name) where T : Component, new()
	{
		// The AudioSource is added before the script, so it is already there however early the
		// script looks for it.
		GameObject go = Go(name);
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Names are one-based: Arts("mission", 2) gives mission1 and mission2, and the tests look for
	/// mission2.
	/// </summary>
	static Sprite[] Arts(string prefix, int count)
	{
		Sprite[] arts = new Sprite[count];
		for (int i = 0; i < count; i++) arts[i] = Art(prefix + (i + 1));
		return arts;
	}

	/// <summary>The main camera, with its music playing.</summary>
	static GameObject Cam()
	{
		GameObject cam = Go("Main Camera", tag: "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.clip = Clip("music");
		// The music plays from the start, so the scripts only ever pause or resume it.
		music.Play();
		return cam;
	}

	/// <summary>A zone's sound: looping from the start, muted until the truck enters.</summary>
	static void Loop(GameObject zone, string clip)
	{
		AudioSource sound = zone.AddComponent<AudioSource>();
		sound.clip = Clip(clip);
		sound.mute = true;
		sound.Play();
	}

	static void Consent()
	{
		Cam();
		GameObject consent = Go("UserConsent");
		UserConsent uc = consent.AddComponent<UserConsent>();
		uc.Policy = StudioPrivacyPolicy.ObroLix;
		TextPic text = With<TextPic>("PrivacyText", consent);
		text.text = "Tap Ok to accept our <a href=privacy>privacy policy</a> and <a href=terms>terms of use</a>.";
		HrefManager links = text.gameObject.AddComponent<HrefManager>();
		links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "privacy", hyperlinkURL = "http://www.studio-one.example/privacypolicy.html" });
		// Each hyperlinkName matches an href in the text above.
		links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "terms", hyperlinkURL = "http://www.studio-one.example/terms.html" });
	}

	static void MainMenu()
	{
		Cam();
		MainMenuScene m = Scripted<MainMenuScene>("MainMenu");
		m.Click = Clip("click");
		m.rateUsDialoge = Go("RateUsDialog", active: false);
		m.exitDialogue = Go("ExitDialog", active: false);
		m.logo = Go("Logo");
		m.sound_button = With<Image>("SoundButton").gameObject;
		m.sound_sprite = Art("sound");
		m.mute_sprite = Art("mute");
		m.remove_button = Go("RemoveAdsButton");
		m.control_setting = Go("ControlSettings", active: false);
	}

	static void ModeSelect()
	{
		Cam();
		ModeSelection m = With<ModeSelection>("ModeSelection");
		m.button_click = Clip("click");
		m.loading = Go("Loading", active: false);
		m.RVBtn = Go("VideoButton");
		With<Animation>("FreeModeButton");
		With<Animation>("CarrierModeButton");
	}

	static void TruckSelect()
	{
		Cam();
		TruckSelection t = Scripted<TruckSelection>("TruckSelection");
		t.trucks = Row("Truck", 4);
		t.truck_specs = Row("Specs", 4);
		t.buyButton = Go("BuyButton");
		t.lockButton = Go("LockButton");
		t.selectNextButton = Go("SelectButton");
		t.current_cash = With<Text>("CashText");
		t.truckPrice = With<Text>("PriceText");
		t.locks = Go("Locks");
		Row("Lock", 3, t.locks, true, 1);
		t.button_sound = Clip("click");
	}

	static void LevelSelect()
	{
		Cam();
		LevelSelectionSceneScriptLatest l = Scripted<LevelSelectionSceneScriptLatest>("LevelSelection");
		l.sound_touch = Clip("touch");
		l.LevelPictures = Row("LevelButton", 10, null, true, 1);
		foreach (GameObject button in l.LevelPictures) button.AddComponent<Animation>();
		l.levelLockedDialogue = Go("LevelLockedDialog", active: false);
		l.Locks = Row("Lock", 10, null, false, 1);
		l.Videos = Row("Video", 10, null, false, 1);
		l.Backbutton = Go("BackButton");
		l.selectButton = Go("SelectButton");
		l.loading = Go("Loading", active: false);
		l.levelObj = With<Image>("LevelPicture").gameObject;
		l.LevelRefrence = Arts("level", 10);
		l.level_text = With<Text>("LevelText");
	}

	static void CarSelect()
	{
		Cam();
		vehicleSelection v = With<vehicleSelection>("CarSelection");
		v.allCars = Go("AllCars");
		v.cars = Row("Car", 4, v.allCars);
		// Only the first car starts shown.
		v.cars[0].SetActive(true);
		v.carCostText = With<Text>("CarCostText");
		v.repairCostText = With<Text>("RepairCostText");
		v.currentCashText = With<Text>("CashText");
		v.lockImage = Go("LockImage");
		v.buy_Button = Go("BuyButton");
		v.next_button = Go("NextButton");
		v.boost_Selection_Button = Go("BoostButton");
		v.notEnoughCashDialogue = Go("NotEnoughCashDialog", active: false);
		v.carHealthBar = With<Image>("HealthBar");
		v.carSpeed = With<Image>("SpeedBar");
		v.carControls = With<Image>("ControlsBar");
		v.carBrakes = With<Image>("BrakesBar");
		Go("BoostScreen", active: false);
	}

	static void VehicleSelect()
	{
		Cam();
		VehicleSelectionScript v = Scripted<VehicleSelectionScript>("VehicleSelection");
		// TotalVehicles matches the three rows below.
		v.TotalVehicles = 3;
		v.Vehicles = Row("Vehicle", 3);
		v.Specifications = Row("Spec", 3);
		v.Vehicles[0].SetActive(true);
		v.Specifications[0].SetActive(true);
		v.LeftArrow = Go("LeftArrow");
		v.RightArrow = Go("RightArrow");
		v.ClickSound = Clip("click");
	}

	/// <summary>
	/// One level, away from the others: the truck starts at truckPos facing +z with the obstacles
	/// ahead, and the bays, civilians and zones lie off to the sides, out of the obstacle sweep.
	/// </summary>
	static GameObject Level(int number)
	{
		// Levels sit 1000 apart on x (Level1 at x 1000) and start inactive.
		GameObject level = Go("Level" + number, null, false, null, 1000 * number);
		// Keep this child order: truckPos 0, Hurdle 1, Drum 2, parkings 3, civilians 4. Gameplay
		// reaches parkings and civilians by index.
		Go("truckPos", level);
		Zone("Hurdle", level, "hurdle", 0, 100);
		Zone("Drum", level, "drum", 0, 130);
		GameObject parkings = Go("parkings", level, x: -300);
		// CivilianParking must stay the first child of parkings and FinalParking the second,
		// because the trucks' parking scripts take them by index.
		GameObject bays = Go("CivilianParking", parkings);
		Zone("MainParking", bays, "mainParking", 0, 0);
		// Bays stand 10 apart on z, from Bay1 at 10 to Bay10 at 100, in local coordinates.
		for (int i = 1; i <= 10; i++) Zone("Bay" + i, bays, "parking", 0, 10 * i);
		// The finish bays stay out of the hierarchy until FinalParking is shown.
		GameObject finish = Go("FinalParking", parkings, false, null, 0, 200);
		Zone("CivilianEnd", finish, "civilianEnd", 0, 0);
		for (int i = 1; i <= 10; i++) Zone("Finish" + i, finish, "Finish", 0, 10 * i);
		GameObject civilians = Go("civilians", level, x: -330);
		for (int i = 1; i <= 2; i++) Zone("Civilian" + i, civilians, "civilians", 0, 10 * i).AddComponent<Animation>();
		// Luggage is inactive under an active parent, so activating Luggage alone brings it into
		// view.
		Go("Luggage", Go("luggage", level), false);
		Loop(Zone("Water", level, "water", 300, 0), "water");
		Loop(Zone("Mud", level, "mud", 300, 20), "mud");
		Zone("LeftView", level, "leftView", 300, 40);
		Zone("RightView", level, "rightView", 300, 60);
		Zone("BackView", level, "backView", 300, 80);
		Zone("RainZone", level, "rain", 300, 100);
		Zone("RainEnd", level, "rainEnd", 300, 120);
		Zone("UnderWater", level, "underWater", 300, 140);
		Zone("Piece", level, "piece", 300, 160).AddComponent<DestructionSounds>().fallingSound = Clip("falling");
		// Zone needs a tag; Untagged is the GameObject default.
		GameObject water = Zone("WaterSurface", level, "Untagged", 300, 180);
		water.AddComponent<Renderer>();
		water.AddComponent<waterMovement>();
		GameObject mud = Go("MudSurface", level, x: 300, z: 200);
		mud.AddComponent<Renderer>();
		mud.AddComponent<MudMovement>();
		return level;
	}

	static void Gameplay()
	{
		GameObject cam = Cam();
		cam.AddComponent<VehicleCameraController>();
		cam.AddComponent<CameraViews>().targets = new Transform[4];

		Image power = With<Image>("truckPower");
		Text speed = With<Text>("SpeedText");
		Text timer = With<Text>("TimerText");
		GameObject parkingBar = Go("ParkingBar", active: false);
		With<Image>("ParkingFill", parkingBar).fillAmount = 0;
		Go("SurfaceSplash");
		Go("Font");
		Go("mudParticles");
		Go("waterParticles");
		Go("warningImage");
		GameObject sun = Go("Sun");
		RainScript rain = With<RainScript>("Rain");

		GameObject[] levels = new GameObject[Levels];
		for (int i = 0; i < Levels; i++) levels[i] = Level(i + 1);
		// These are Level1's parkings and civilians, taken by child index.
		Transform firstParkings = levels[0].transform.GetChild(3);
		Transform firstCivilians = levels[0].transform.GetChild(4);

		GameObject[] trucks = new GameObject[4];
		TruckParking[] parkingScripts = new TruckParking[4];
		for (int i = 0; i < 4; i++)
		{
			// Trucks start inactive, 1000 behind the levels on z. Truck0 to Truck3 match the
			// TruckSelection.selected_truck indexes.
			GameObject truck = trucks[i] = Go("Truck" + i, null, false, "Vehicle", 0, -1000);
			Go("Cabin", truck, z: 2);
			GameObject views = Go("campositions", truck);
			// The tests expect camera taps to cycle left, right, front, rear, which is this child
			// order.
			Go("SideLeftView", views, x: -20, z: 0);
			Go("SideRightView", views, x: 20, z: 0);
			Go("FrontView", views, x: 0, z: 20);
			Go("RearView", views, x: 0, z: -20);
			// 0.01 is the dry drag that leaving water or mud returns to.
			truck.AddComponent<Rigidbody>().drag = 0.01f;
			truck.AddComponent<Collider>();
			truck.AddComponent<AudioSource>();
			truck.AddComponent<CarController>();
			TruckManager tm = truck.AddComponent<TruckManager>();
			tm.truckSpeed = speed;
			tm.collapse_sound = Clip("collapse");
			TruckParking tp = parkingScripts[i] = truck.AddComponent<TruckParking>();
			tp.civilian_parking = firstParkings.GetChild(0).gameObject;
			tp.final_parking = firstParkings.GetChild(1).gameObject;
			tp.civilian1 = firstCivilians.GetChild(0).gameObject;
			tp.civilian2 = firstCivilians.GetChild(1).gameObject;
			tp.parking_health = parkingBar;
			truck.AddComponent<underWater>();
			RainController rc = truck.AddComponent<RainController>();
			rc.rain_fall = rain;
			rc.sun = sun;
		}

		GameController gc = Scripted<GameController>("GameController");
		gc.trucks = trucks;
		// The parking scripts get the controller only here, because it is created after the
		// trucks.
		foreach (TruckParking tp in parkingScripts) tp.gc = gc;
		gc.Pausebutton = Go("PauseButton");
		gc.PauseDialoge = Go("PauseDialog", active: false);
		gc.ResumeButton = Go("ResumeButton", gc.PauseDialoge);
		gc.MainMenu = Go("MenuButton", gc.PauseDialoge);
		gc.Restart = Go("RestartButton", gc.PauseDialoge);
		// GameDialog's Image takes the timesUp, gameOver or levelComplete sprite. Its video and
		// remove-ads buttons are its children.
		gc.Gamedialoge = With<Image>("GameDialog", null, false).gameObject;
		gc.Nextbutton = Go("NextButton", active: false);
		gc.RestartGameDailog = Go("RestartDialog", active: false);
		gc.Mainmenudialog = Go("MenuDialog", active: false);
		gc.missionDialoug = With<Image>("MissionDialog", null, false).gameObject;
		gc.missionOkBtn = Go("MissionOkButton", gc.missionDialoug);
		gc.timesUp = Art("timesUp");
		gc.gameOver = Art("gameOver");
		gc.levelComplete = Art("levelComplete");
		gc.MoneyScore = With<Text>("MoneyText", null, false);
		gc.TimeScore = With<Text>("TimeText", null, false);
		gc.TouchSound = Clip("touch");
		gc.Fail = Clip("fail");
		gc.Win = Clip("win");
		gc.rewindDialogue = Go("RewindDialog", active: false);
		gc.times_up_text = Go("TimesUpText", active: false);
		gc.missions = Arts("mission", 2);
		gc.gameEndDialogue = Go("GameEndDialog", active: false);
		gc.RewardedVideoBtn = Go("VideoButton", gc.Gamedialoge, false);
		gc.RemoveAdsBtn = Go("RemoveAdsButton", gc.Gamedialoge, false);

		GameObject controls = Go("controls");
		TruckInputController input = controls.AddComponent<TruckInputController>();
		input.tilt_controls = Go("TiltControls", controls);
		input.steering_controls = Go("SteeringControls", controls);
		input.button_controls = Go("ButtonControls", controls);
		With<Animation>("AccelerateButton", input.button_controls);
		input.pauseDialogue = gc.PauseDialoge;
		input.break_clip = Clip("brake");
		input.audio_source = controls.AddComponent<AudioSource>();

		Level_Manager lm = With<Level_Manager>("LevelManager");
		lm.levels = levels;
		lm.button_Steer = input.steering_controls;
		gc.time_system = With<TimeSystem>("TimeSystem");
		gc.time_system.timer = timer;
	}
}

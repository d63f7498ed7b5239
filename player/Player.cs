// The host's part: builds the menu (0) and gameplay (2) scenes in code as their scene files would hold them,
// runs frames, and turns typed commands into button clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player {

	/// <summary>
	/// Length of every simulated frame in seconds. A wait divides by it, so "wait 0.04" runs two
	/// frames, and each click runs one.
	/// </summary>
	const float frame = 0.02f;

	/// <summary>
	/// Builds the engine and menu once, then runs each line from standard input as one command
	/// until ReadLine returns null.
	/// </summary>
	static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// Clears all engine state and registers both scene builders. It then makes the AdManager
	/// before any scene exists and asks for scene 0; tests call it for every fresh start.
	/// </summary>
	public static void Start () {
		EngineLoop.Reset ();
		SceneManager.scenes[0] = Menu;
		SceneManager.scenes[2] = Gameplay;

		// A scene load drops every object not marked kept, so this object outlives the menu load
		// only if something marks it.
		var ads = new GameObject ("AdManager") { tag = "AdManager" };
		var manager = ads.AddComponent<FGAdManager> ();
		manager.UnityID = "1234567";
		manager.RateUsLink = "com.sample.carparking";
		var admob = ads.AddComponent<AdmobAdListener> ();
		admob.admobBannerID = "banner-id";
		admob.admobInterstitalID = "interstitial-id";
		admob.admobRewardedID = "rewarded-id";
		// LoadLevel only records index 0. The first of the two frames runs whatever scripts are
		// live, then Menu runs at its end; the second frame starts the menu's scripts.
		Application.LoadLevel (0);
		Run ("wait 0.04");
	}

	public static void Run (string line) {
		// Runs of spaces are skipped; a blank line gives no words, so command is null and the line
		// is reported as unknown.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var command = words.FirstOrDefault ();
		if (command == "click" && words.Length == 2) {
			// Names such as Back, Restart, Menu and Sound repeat across panels. Only shown objects
			// count, and the one made first wins; an object with no Button also gives null.
			var button = EngineLoop.objects.FirstOrDefault (g => g.name == words[1] && g.activeInHierarchy)?.GetComponent<Button> ();
			if (button == null || !button.enabled) {
				Console.WriteLine ("no enabled button shown: " + words[1]);
				return;
			}
			button.onClick.Invoke ();
			// One frame lets the handler's effects settle; for example, a LoadLevel it requested
			// happens at the end of this frame.
			EngineLoop.Frame (frame);
		} else if (command == "wait" && words.Length == 2 && float.TryParse (words[1], out var seconds)) {
			// The count is seconds / frame rounded to even: "wait 1.1" gives 55 frames, "wait
			// 0.01" gives 0.5, which rounds to none, and a negative wait runs none.
			for (int i = 0; i < Math.Round (seconds / frame); i++)
				EngineLoop.Frame (frame);
		} else if (command == "drive" && words.Length == 4 && float.TryParse (words[1], out var x)
			&& float.TryParse (words[2], out var z) && float.TryParse (words[3], out var yaw)) {
			// Moves the first shown object tagged Player, keeping its height and setting only its
			// yaw. No frame runs, so triggers notice the move on the next wait or click.
			var car = GameObject.FindGameObjectWithTag ("Player");
			car.transform.position = new Vector3 (x, car.transform.position.y, z);
			car.transform.rotation = Quaternion.Euler (0, yaw, 0);
		} else if (command == "show" && words.Length == 1) {
			// Prints one line per shown object in creation order, with its world position and
			// angles, plus text, fill and alpha to two decimals and the button state.
			foreach (var g in EngineLoop.objects.Where (g => g.activeInHierarchy)) {
				var text = g.GetComponent<Text> ();
				var image = g.GetComponent<Image> ();
				var button = g.GetComponent<Button> ();
				Console.WriteLine ($"{g.name} {g.transform.position} rot {g.transform.eulerAngles}"
					+ (text != null ? $" text \"{text.text}\"" : "")
					+ (image != null ? $" fill {image.fillAmount:0.##} alpha {image.color.a:0.##}" : "")
					+ (button != null ? (button.enabled ? " button on" : " button off") : ""));
			}
		} else
			Console.WriteLine ("unknown command: " + line);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		g.transform.SetParent (parent?.transform);
		g.SetActive (active);
		return g;
	}

	static GameObject Make<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () {
		var g = Make (name, parent, active);
		g.AddComponent<T> ();
		return g;
	}

	/// <summary>
	/// Each clickable object is a shown Button whose single listener is the given call, and click
	/// finds it by this name.
	/// </summary>
	static GameObject Click (string name, GameObject parent, Action call) {
		var g = Make<Button> (name, parent);
		g.GetComponent<Button> ().onClick.AddListener (call);
		return g;
	}

	static void Menu () {
		var sound = Make<AudioSource> ("ButtonSound");
		// The scripts sit on the canvas, so the level list's keeps filling the loading bar once its panel is hidden.
		var canvas = Make ("Canvas");
		var cars = Make ("CarSelection", canvas);
		var levels = Make ("LevelSelection", canvas, false);
		var carSelection = canvas.AddComponent<CarSelection> ();
		var levelSelection = canvas.AddComponent<LevelSelection> ();

		carSelection.bj = cars;
		carSelection.LevelSelection = levels;
		carSelection.ButtonSound = sound;
		carSelection.Car1 = Make ("Car1", cars);
		carSelection.Car1.transform.localPosition = new Vector3 (0, -228.5f, 0);
		carSelection.Car2 = Make ("Car2", cars);
		carSelection.Car2.transform.localPosition = new Vector3 (0, -220, 0);
		carSelection.Car3 = Make ("Car3", cars);
		carSelection.Car3.transform.localPosition = new Vector3 (0, -220, 0);
		carSelection.lock1 = Make ("lock1", cars, false);
		carSelection.lock2 = Make ("lock2", cars, false);
		carSelection.specs1 = Make ("specs1", cars);
		carSelection.specs2 = Make ("specs2", cars, false);
		carSelection.specs3 = Make ("specs3", cars, false);
		carSelection.Coins_text = Make<Text> ("Coins_text", cars);
		carSelection.coin_popup = Make ("coin_popup", cars, false);
		Click ("Left", cars, carSelection.Left);
		Click ("Right", cars, carSelection.Right);
		Click ("Select", cars, carSelection.Select);
		Click ("Back", cars, carSelection.Back);
		Click ("BuyCar1", cars, carSelection.BuyCar1);
		Click ("BuyCar2", cars, carSelection.BuyCar2);
		// The lambdas read FGAdManager.instance when clicked rather than while the menu is built,
		// so the manager only has to exist by the time of the click.
		Click ("RateUs", cars, () => FGAdManager.instance.RateUs ());
		Click ("MoreGames", cars, () => FGAdManager.instance.MoreGames ());
		Make<CoinEffect> ("CoinIcon", cars);

		levelSelection.levelselection = levels;
		levelSelection.Carselection = cars;
		levelSelection.Buttonsound = sound;
		levelSelection.Container = Make ("Container", levels);
		levelSelection.level = new GameObject[10];
		levelSelection.lockimages = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Each iteration gets its own copy. The loop's i is a single variable shared by every
			// lambda and would read 10 when clicked; number gives Level1 the value 1 through
			// Level10 the value 10.
			int number = i + 1;
			levelSelection.level[i] = Click ("Level" + number, levelSelection.Container, () => levelSelection.Play (number));
			// Buttons sit 160 units apart: Level1 at x 0 and Level10 at x 1440.
			levelSelection.level[i].transform.localPosition = new Vector3 (160 * i, 0, 0);
			// Built disabled, so "click LevelN" reports that no enabled button is shown until
			// something enables it.
			levelSelection.level[i].GetComponent<Button> ().enabled = false;
			levelSelection.lockimages[i] = Make ("Lock" + number, levelSelection.level[i]);
		}
		levelSelection.loadingpanel = Make ("loadingpanel", canvas, false);
		levelSelection.loadingfill = Make<Image> ("loadingfill", levelSelection.loadingpanel);
		levelSelection.loadingfill.GetComponent<Image> ().fillAmount = 0;
		levelSelection.popup = Make ("popup", levels, false);
		levelSelection.videobtn = Click ("Video", levels, levelSelection.ShowRewardedAd);
		Click ("Next", levels, levelSelection.Next);
		Click ("Back", levels, levelSelection.Back);
		Click ("Sound", levels, levelSelection.Sound);

		var showroom = Make<carrotator> ("ShowroomCar");
		var camera = Make<FollowCamMainMenu> ("MenuCamera");
		camera.transform.position = new Vector3 (0, 2, -6);
		camera.GetComponent<FollowCamMainMenu> ().Car = showroom;
	}

	/// <summary>
	/// Builds scene 2: a Controller with every field assigned, three hidden cars, ten hidden
	/// levels, the HUD and three hidden popups.
	/// </summary>
	static void Gameplay () {
		var controller = Make<Controller> ("Controller").GetComponent<Controller> ();
		controller.Buttonsound = Make<AudioSource> ("Buttonsound");
		// The cars start hidden at the same pose and carry the Player tag and a Collider, which
		// drive and the trigger checks rely on; only shown ones count.
		var cars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			cars[i] = Make<Collider> ("car" + (i + 1), null, false);
			cars[i].tag = "Player";
			cars[i].transform.position = new Vector3 (2, 0, -5);
			cars[i].transform.rotation = Quaternion.Euler (0, 15, 0);
		}
		controller.car1 = cars[0];
		controller.car2 = cars[1];
		controller.car3 = cars[2];

		var bar = Make ("Parking_bar", null, false);
		var fill = Make<Image> ("fillbar", bar);
		controller.Level = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			controller.Level[i] = Make ("Level" + (i + 1), null, false);
			var spot = Make<Collider> ("EndPoint" + (i + 1), controller.Level[i]);
			// Spots run five to a row, 10 apart, with rows from z 20, each turned 90 degrees per
			// index. Level1 (i 0) sits at (0, 0, 20) with yaw 0, and Level7 (i 6) at (10, 0, 30)
			// with yaw 180.
			spot.transform.position = new Vector3 (10 * (i % 5), 0, 20 + 10 * (i / 5));
			spot.transform.rotation = Quaternion.Euler (0, 90 * (i % 4), 0);
			spot.GetComponent<Collider> ().isTrigger = true;
			// With a car collider's default radius of 1, the two touch while their centres are
			// less than 4 units apart.
			spot.GetComponent<Collider> ().radius = 3;
			var endPoint = spot.AddComponent<EndPoint> ();
			endPoint.Parking_bar = bar;
			endPoint.fillbar = fill;
			endPoint.Car1 = cars[0];
			endPoint.Car2 = cars[1];
			endPoint.Car3 = cars[2];
			// Levels 3, 6 and 9 (i 2, 5 and 8) get a Hammer at local (5, 0, 10).
			if (i % 3 == 2)
				Make<HammerRotator> ("Hammer", controller.Level[i]).transform.localPosition = new Vector3 (5, 0, 10);
		}

		controller.rcccam = Make<RCC_Camera> ("rcccam");
		controller.rcccanvas = Make ("rcccanvas");
		controller.timeandpause = Make ("timeandpause");
		controller.Time_text = Make<Text> ("Time_text", controller.timeandpause);
		Click ("Pause", controller.timeandpause, controller.Pause);
		Click ("ReSpawn", controller.timeandpause, controller.ReSpawn);
		controller.Coins_text = Make<Text> ("Coins_text");
		controller.guide = Make ("guide");
		Click ("GuideOff", controller.guide, controller.GuideOff);

		var pause = controller.pausepopup = Make ("pausepopup", null, false);
		Click ("Resume", pause, controller.Resume);
		Click ("Restart", pause, controller.Restart);
		Click ("Menu", pause, controller.Menu);
		Click ("MoreGames", pause, controller.MoreGames);
		Click ("Sound", pause, controller.Sound);
		// Array order is Wheel, Arrows, Tilt, and each button gets an Image created at alpha 0.5.
		controller.controlbtns = new[] { Click ("Wheel", pause, controller.Steering), Click ("Arrows", pause, controller.Arrow), Click ("Tilt", pause, controller.Tilt) };
		foreach (var button in controller.controlbtns)
			button.AddComponent<Image> ().color = new Color (1, 1, 1, 0.5f);

		var timeover = controller.timeoverpopup = Make ("timeoverpopup", null, false);
		Click ("Restart", timeover, controller.Restart);
		Click ("Menu", timeover, controller.Menu);

		var complete = controller.levelcompletepopup = Make ("levelcompletepopup", null, false);
		Click ("NextLevel", complete, controller.NextLevel);
		Click ("Restart", complete, controller.Restart);
		Click ("Menu", complete, controller.Menu);
		Make<CoinEffect> ("CoinIcon", complete);
	}
}

/*
 * Builds the race scene in code. Build resets the pool counter and the shared slice mesh, then
 * makes the audio managers, an empty ObjectsManager object, the track, the car, the pools filled
 * into that object, and the in-game UI. Track hands its WaypointsContainer to Car, and Car hands
 * its CarController to UI, so those three calls must keep their order. Every pooled obstacle and
 * collectable is parked by Rest in a row far below the track. The fuel bars and help dots become
 * prefabs through Host.MakePrefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Level 1, the race: the objects Unity's scene file would hold, with their inspector values.
public static class Level1
{
	/// <summary>
	/// The same radius sizes the track's collider: 2 * 150 + 80 gives a 380-unit square, reaching
	/// 40 units past the waypoint circle on each side.
	/// </summary>
	const float RADIUS = 150f;		// the road runs round a circle of waypoints
	const int WAYPOINTS = 96;		// about 10 units apart
	/// <summary>
	/// Layer indices into the Host.Layers array set in Game.Launch, where index 8 is "Player" and
	/// index 9 is "Track".
	/// </summary>
	const int PLAYER = 8, TRACK = 9;

	/// <summary>
	/// Each Rest call reads this counter and then raises it, so every parked object gets its own x
	/// slot.
	/// </summary>
	static int pooled;				// pooled objects rest apart, out of sight under the track
	static Mesh quad;				// the fruit slices' quad

	public static void Build()
	{
		// Reset on each Build, so a rebuilt race parks its pool from x = -300 again and gets a
		// fresh quad mesh.
		pooled = 0;
		quad = new Mesh();
		// A 24 by 24 square in the XY plane, centred on the origin, with its UVs mapping the
		// texture's corners one to one.
		quad.vertices = new[] { Scene.At(-12, -12, 0), Scene.At(-12, 12, 0), Scene.At(12, 12, 0), Scene.At(12, -12, 0) };
		quad.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };

		// Sound first, so the statics point at this scene's managers.
		Level0.AudioManagers();

		// Ahead of the car in the scene, so its Start reads the car's inspector speed.
		GameObject objects = Scene.Make("ObjectsManager", null);
		// The car needs the waypoints both to stand on the first one and to face the second.
		CarController car = Car(Track());
		Objects(objects);
		UI(car);
	}

	// The flat road, the loop of waypoints round it and the finish line across it at the first one.
	static WaypointsContainer Track()
	{
		// The top face sits at y = 0.1, because the box is centred at -0.15 and is 0.5 tall.
		GameObject track = Scene.Make("Track", null, typeof(BoxCollider));
		track.layer = TRACK;
		track.transform.position = Scene.At(0, -0.15f, 0);
		((BoxCollider)track.collider).size = Scene.At(2 * RADIUS + 80, 0.5f, 2 * RADIUS + 80);

		WaypointsContainer way = Scene.Make<WaypointsContainer>("WaypointsContainer", null);
		way.radius = 3f;
		way.waypoints = new Waypoint[WAYPOINTS];
		for (int i = 0; i < WAYPOINTS; i++)
		{
			// Angle of waypoint i. With 96 waypoints, i = 0 gives angle 0 and position (150, 0,
			// 0), and i = 24 gives π/2 and position (0, 0, 150).
			double a = 2 * Math.PI * i / WAYPOINTS;
			way.waypoints[i] = Scene.Make<Waypoint>("Waypoint" + i, way.transform);
			way.waypoints[i].transform.position = Scene.At(RADIUS * (float)Math.Cos(a), 0, RADIUS * (float)Math.Sin(a));
		}

		GameObject finish = Scene.Make("FinishLine", null, typeof(BoxCollider), typeof(FinishLine));
		// The line stands on waypoint 0, and the road runs along +z there, so the 30-wide trigger
		// reaches from x = 135 to 165 across it.
		finish.transform.position = Scene.At(RADIUS, 1, 0);
		finish.collider.isTrigger = true;
		((BoxCollider)finish.collider).size = Scene.At(30, 4, 1);
		return way;
	}

	// The car at the start, its body on the Player layer, wheels, tires, particles and the camera behind it.
	static CarController Car(WaypointsContainer way)
	{
		GameObject root = Scene.Make("Car", null);
		GameObject body = Scene.Make("CarContainer", root.transform, typeof(BoxCollider), typeof(Rigidbody), typeof(CarContainer));
		body.layer = PLAYER;
		// The collider's centre is 0.6 above a body raised 0.3, so the 1.2-tall box's underside
		// sits 0.3 above the car root.
		body.transform.localPosition = Scene.At(0, 0.3f, 0);
		((BoxCollider)body.collider).center = Scene.At(0, 0.6f, 0);
		((BoxCollider)body.collider).size = Scene.At(2.4f, 1.2f, 4.4f);
		// The body can move only along Y and can turn only about X, because the other position and
		// rotation axes are frozen.
		body.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		Scene.Make("body", body.transform, typeof(MeshFilter), typeof(MeshRenderer));
		string[] sides = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = Scene.Make("Wheel" + sides[i], body.transform);
			wheel.tag = i < 2 ? "frontWheel" : "rearWheel";
			// Even indices go left (x = -1.1) and the first two go front (z = 1.4). For example, i
			// = 3 (RR) lands at (1.1, 0.4, -1.4).
			wheel.transform.localPosition = Scene.At(i % 2 == 0 ? -1.1f : 1.1f, 0.4f, i < 2 ? 1.4f : -1.4f);
			Scene.Make("Tire" + sides[i], wheel.transform, typeof(MeshFilter), typeof(MeshRenderer)).tag = "tire";
		}

		CarController car = root.AddComponent<CarController>();
		car.waypoints = way;
		car.speed = 1f;
		car.smoke = Scene.Make<ParticleEmitter>("Smoke", body.transform);
		car.streak = Scene.Make<ParticleEmitter>("Streak", body.transform);

		// The camera is a child of the car root, so it follows the car, 6 up, 14 behind, and
		// pitched 15 degrees down.
		GameObject cam = Scene.Make("Main Camera", root.transform, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.localPosition = Scene.At(0, 6, -14);
		cam.transform.localEulerAngles = Scene.At(15, 0, 0);

		// The root starts on waypoint 0 at (150, 0, 0). Waypoint 1 is at about (149.68, 0, 9.81),
		// so the car faces almost straight along +z.
		root.transform.position = way.waypoints[0].transform.position;
		root.transform.rotation = Quaternion.LookRotation(way.waypoints[1].transform.position - way.waypoints[0].transform.position);
		return car;
	}

	// Every container with a small pool: each mode's fruit, logo, wrench, static, large, rolling and oil obstacles.
	static void Objects(GameObject root)
	{
		// The fruit kinds for the first four modes, by index: 3, 4, 5 and 11 kinds.
		Collectable.TYPE[][] fruit = {
			new[] { Collectable.TYPE.Lemon, Collectable.TYPE.PersianLime, Collectable.TYPE.KeyLime },
			new[] { Collectable.TYPE.Navel, Collectable.TYPE.Cara, Collectable.TYPE.Blood, Collectable.TYPE.Valencia },
			new[] { Collectable.TYPE.Grapefruit, Collectable.TYPE.RioStar, Collectable.TYPE.MeloGold, Collectable.TYPE.Sweetie, Collectable.TYPE.Pummelo },
			new[] { Collectable.TYPE.Orlando, Collectable.TYPE.Minneloa, Collectable.TYPE.Fairchild, Collectable.TYPE.Dancy, Collectable.TYPE.Satsuma,
				Collectable.TYPE.Royal, Collectable.TYPE.Honey, Collectable.TYPE.Pixie, Collectable.TYPE.Nugget, Collectable.TYPE.Shatsa, Collectable.TYPE.Murcott } };
		string[] modes = { "BEGINNER", "NOVICE", "ADVANCED", "EXPERT" };
		ObjectContainer[] byMode = new ObjectContainer[5];
		var master = new List<GameObject>();
		for (int m = 0; m < 4; m++)
		{
			// Two of each kind (one in EXPERT, which has many); MASTER draws on one of every kind. A first
			// run draws each of the pool once.
			var pool = new List<GameObject>();
			foreach (Collectable.TYPE type in fruit[m])
			{
				// The fruit's mode is m + 1, even when the same object is later listed under
				// MASTER.
				master.Add(Fruit(type, (Collectable.MODE)(m + 1)));
				// This same object goes into both this mode's pool and the master list. The pool
				// sizes come to 6, 8, 10 and 11, and MASTER gets 3 + 4 + 5 + 11 = 23.
				pool.Add(master[master.Count - 1]);
				if (m < 3) pool.Add(Fruit(type, (Collectable.MODE)(m + 1)));
			}
			// The collectable containers get their pool count as loop, and every other container
			// gets 0.
			byMode[m] = Container("collectables" + modes[m], root, ObjectContainer.TYPE.COLLECTABLES, pool.Count, pool.ToArray());
		}
		byMode[4] = Container("collectablesMASTER", root, ObjectContainer.TYPE.COLLECTABLES, master.Count, master.ToArray());

		var stat = ObjectContainer.TYPE.STATIC_OBSTACLES;
		// Block takes a name, damage, a cube size and a trigger flag. Non-trigger blocks get a
		// Rigidbody from Pooled, while SPIKE_A, OBS_WALL and OIL_SLICK are triggers.
		ObjectContainer logo = Container("logoCollectable", root, ObjectContainer.TYPE.COLLECTABLES, 0, Pickup("LOGO", 2f), Pickup("LOGO", 2f));
		ObjectContainer wrench = Container("wrenchCollectable", root, ObjectContainer.TYPE.COLLECTABLES, 0, Pickup("WRENCH", 1.5f), Pickup("WRENCH", 1.5f));
		ObjectContainer statics = Container("staticObstacles", root, stat, 0,
			Block("OBS_CRATE_A", 20f, 2f, false), Block("OBS_CRATE_A", 20f, 2f, false), Block("OBS_CRATE_B", 20f, 2f, false), Block("OBS_CRATE_B", 20f, 2f, false),
			Block("OBS_HAYBALE_A", 15f, 2f, false), Block("OBS_HAYBALE_A", 15f, 2f, false), Block("OBS_HAYBALE_B", 15f, 2f, false), Block("OBS_HAYBALE_B", 15f, 2f, false),
			Block("OBS_TIRE_A", 20f, 1.5f, false), Block("OBS_TIRE_B", 20f, 1.5f, false), Block("OBS_BARREL_A", 25f, 1.5f, false), Block("OBS_BARREL_B", 25f, 1.5f, false),
			Block("LOG", 25f, 2f, false), Block("SPIKE_A", 30f, 2f, true), Block("OBS_WALL", 30f, 2f, true));
		ObjectContainer large = Container("staticLargeObstacles", root, stat, 0, Block("OBS_BARREL_LARGE", 40f, 4f, false), Block("OBS_BARREL_LARGE", 40f, 4f, false));
		ObjectContainer moving = Container("movingObstacles", root, ObjectContainer.TYPE.DYNAMICS_OBSTACLES, 0, Rolling(), Rolling());
		ObjectContainer oil = Container("oilObstacles", root, stat, 0, Block("OIL_SLICK", 0f, 3f, true), Block("OIL_SLICK", 0f, 3f, true));

		ObjectManager manager = root.AddComponent<ObjectManager>();
		manager.collectablesBEGINNER = byMode[0];
		manager.collectablesNOVICE = byMode[1];
		manager.collectablesADVANCED = byMode[2];
		manager.collectablesEXPERT = byMode[3];
		manager.collectablesMASTER = byMode[4];
		manager.logoCollectable = logo;
		manager.wrenchCollectable = wrench;
		manager.staticObstacles = statics;
		manager.staticLargeObstacles = large;
		manager.movingObstacles = moving;
		manager.oilObstacles = oil;
	}

	static ObjectContainer Container(string name, GameObject parent, ObjectContainer.TYPE type, int loop, params GameObject[] prefabs)
	{
		ObjectContainer container = Scene.Make<ObjectContainer>(name, parent.transform);
		container.objType = type;
		container.loopObject = loop;
		container.prefabs = prefabs;
		// Only objects with no parent are moved under the container. A fruit shared with MASTER
		// stays under its mode's container, and a rolling barrel stays inside its holder while the
		// holder moves.
		foreach (GameObject p in prefabs)
			if (p.transform.parent == null) p.transform.parent = container.transform;
		return container;
	}

	// A pooled object: its box, the mesh that fades and the shadow under it.
	static T Pooled<T>(string name, Transform parent, string objectName, float size, bool trigger) where T : Objects
	{
		GameObject go = Scene.Make(name, parent, typeof(BoxCollider));
		BoxCollider box = (BoxCollider)go.collider;
		// The box is a cube resting on the object's origin. For example, size 2 gives a 2 by 2 by
		// 2 box centred at (0, 1, 0), with its bottom at y = 0.
		box.size = Scene.At(size, size, size);
		box.center = Scene.At(0, size / 2, 0);
		box.isTrigger = trigger;
		// Only solid obstacles get a Rigidbody, so triggers have none.
		if (!trigger) go.AddComponent<Rigidbody>();
		T obj = go.AddComponent<T>();
		obj.objectName = objectName;
		obj.meshObjects = new[] { Scene.Make("mesh", go.transform, typeof(MeshFilter), typeof(MeshRenderer)) };
		// The shadow child gets a renderer but no MeshFilter.
		obj.shadowObjects = new[] { Scene.Make("shadow", go.transform, typeof(MeshRenderer)) };
		return obj;
	}

	static GameObject Rest(GameObject go)
	{
		// Objects are parked 6 apart at y = -1000. The first goes to x = -300, the second to -294,
		// and so on. This build makes 60 of them (35 fruit, 4 pickups, 19 blocks and 2 rolling
		// holders), so the last lands at x = 54.
		go.transform.position = Scene.At(pooled++ * 6 - 300, -1000, 0);
		return go;
	}

	static GameObject Fruit(Collectable.TYPE type, Collectable.MODE mode)
	{
		// Every fruit shares the objectName "FRUIT" and differs only by its object name and type
		// field.
		Collectable fruit = Pooled<Collectable>("FRUIT_" + type, null, "FRUIT", 1.5f, true);
		fruit.type = type;
		fruit.mode = mode;
		return Rest(fruit.gameObject);
	}

	static GameObject Pickup(string name, float size)
	{
		return Rest(Pooled<Collectable>(name, null, name, size, true).gameObject);
	}

	static GameObject Block(string name, float damage, float size, bool trigger)
	{
		Obstacle obstacle = Pooled<Obstacle>(name, null, name, size, trigger);
		obstacle.damage = damage;
		Particles(obstacle);
		// Only the oil slick is flattened, from Pooled's 3 by 3 by 3 cube to 3 by 1 by 3. The
		// centre that Pooled set is left unchanged.
		if (name == "OIL_SLICK") ((BoxCollider)obstacle.collider).size = Scene.At(size, 1, size);
		return Rest(obstacle.gameObject);
	}

	// The rolling barrel: the holder ObjectManager places and the barrel turning inside it.
	static GameObject Rolling()
	{
		GameObject holder = Scene.Make("M_BARREL_ROLLING", null);
		MovingObstacle barrel = Pooled<MovingObstacle>("M_BARREL", holder.transform, "M_BARREL", 1.5f, false);
		((BoxCollider)barrel.collider).center = Vector3.zero;
		// Pooled gave the barrel a Rigidbody because it is not a trigger. Making it kinematic
		// keeps physics from moving it.
		barrel.rigidbody.isKinematic = true;
		barrel.damage = 20f;
		Particles(barrel);
		return Rest(holder);
	}

	static void Particles(Objects obj)
	{
		// Program.Screen lists live emitters by these names whenever they emit.
		obj.explosion = Scene.Make<ParticleEmitter>("explosion", obj.transform);
		obj.spark = Scene.Make<ParticleEmitter>("spark", obj.transform);
	}

	static GameObject Sprite(string name, Transform parent)
	{
		return Scene.Make(name, parent, typeof(AutoSprite));
	}

	static GameObject Slice(string name, Transform parent)
	{
		GameObject slice = Scene.Make(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
		// Every slice shares the one quad mesh made in Build.
		slice.GetComponent<MeshFilter>().sharedMesh = quad;
		return slice;
	}

	// A fuel bar prefab: the slices that drain, and the slice that shows which fruit refuels.
	static GameObject FuelBar(string name, int slices)
	{
		GameObject bar = Scene.Make(name, null);
		UIFruitBar fruit = Scene.Make<UIFruitBar>("FruitBar", bar.transform);
		fruit.timeForEachSlice = 3f;
		for (int i = 0; i < slices; i++)
			Slice("Slice" + (i + 1), fruit.transform).transform.localPosition = Scene.At(i * 26, 0, 0);
		// The fuel block is a sibling of FruitBar, not its child, so its slice is left out of
		// Program.Screen's fuel count.
		fruit.fuelBlock = Scene.Make<UIFuelBlock>("FuelBlock", bar.transform);
		fruit.fuelBlock.transform.localPosition = Scene.At(-40, 0, 0);
		fruit.fuelBlock.fruitSlice = Slice("FuelSlice", fruit.fuelBlock.transform);
		return Host.MakePrefab(bar);
	}

	// A banner: its picture and its line, hidden and shown together.
	static Transform Banner(string name, Transform parent, string text)
	{
		Transform banner = Scene.Make(name, parent).transform;
		Sprite(name + "Banner", banner);
		Scene.Text(name + "Text", banner, text);
		return banner;
	}

	static void UI(CarController car)
	{
		Scene.Make("Background", null, typeof(AutoMovingBackground));
		Camera uiCamera = Scene.Make<Camera>("UI Camera", null);
		uiCamera.orthographic = true;
		// A size of 320 shows 640 units vertically, which matches Program's default 640-pixel
		// height.
		uiCamera.orthographicSize = 320;
		uiCamera.transform.position = Scene.At(0, 0, -500);

		GameObject control = Scene.Make("UI Control", null, typeof(UIInGameManager), typeof(UIPanelManager));
		UIInGameManager ui = control.GetComponent<UIInGameManager>();
		ui.uiCamera = uiCamera;
		ui.car = car;
		ui.facebookID = "facebook-app-id";
		ui.twitterKey = "twitter-consumer-key";
		ui.twitterSecret = "twitter-consumer-secret";
		string[] names = { "GAME", "PAUSE", "GAMEOVER", "HELP", "LOADING", "STARTRACE" };
		GameObject[] panels = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) panels[i] = Scene.Make(names[i], control.transform);
		control.GetComponent<UIPanelManager>().panels = panels;
		// The scene opens on LOADING, at index 4 in this array.
		control.GetComponent<UIPanelManager>().initialPanel = panels[4];
		Transform game = panels[0].transform, pause = panels[1].transform, over = panels[2].transform;
		Transform help = panels[3].transform, loading = panels[4].transform, start = panels[5].transform;
		// The pause button sits at the root, outside every panel and outside the atlas pass at the
		// end of UI. Its position is inside the ±480 by ±320 view of a default 960 by 640 screen.
		Scene.Button("Btn_pause", null, ui, "ClickPause").transform.position = Scene.At(440, 280, 0);

		// GAME: the race HUD and the countdown.
		UIDamage damage = Scene.Make<UIDamage>("Damage", game);
		damage.transform.localPosition = Scene.At(-300, 280, 0);
		damage.gameObject.AddComponent<UIPosition>().offset = new Vector2(0, -10);
		// The ticker starts at startPos. Program.Screen reports damage as the ticker's progress
		// from startPos toward endPos.
		Sprite("Bar Ticker", damage.transform).transform.localPosition = Scene.At(damage.startPos, 0, 0);
		Scene.Make<UILapCount>("LapCount", game).transform.localPosition = Scene.At(-40, 280, 0);
		Scene.Make<UIScore>("Score", game).transform.localPosition = Scene.At(200, 280, 0);
		UICreateFuel fuel = Scene.Make<UICreateFuel>("FuelBar", game);
		fuel.fuelFull = FuelBar("FuelFull", 10);
		fuel.fuelHalf = FuelBar("FuelHalf", 5);
		UIBoostControl boost = Scene.Make<UIBoostControl>("Boost", game);
		boost.uiBoost = Scene.Make<UIProgressBar>("BoostBar", boost.transform);
		// The boost frame, bar and glow start hidden, and the glow is also disabled.
		// Program.Screen reports the boost bar only while its renderer is enabled.
		Sprite("BoostFrame", boost.uiBoost.transform).renderer.enabled = false;
		boost.uiBoost.renderer.enabled = false;
		boost.uiBoostGlow = Scene.Make<UIButton>("BoostGlow", boost.transform);
		boost.uiBoostGlow.controlIsEnabled = false;
		boost.uiBoostGlow.renderer.enabled = false;
		Scene.Make<FloatingText>("FloatingText", game);
		Transform count = Scene.Make<CountDown>("CountDown", game).transform;
		Scene.Text("Ready", count, "Ready");
		Scene.Text("Go", count, "Go!");
		Scene.Text("LapComplete", count, "Lap complete");
		Scene.Text("Count321", count, "3");
		UIFuelBlock master = Scene.Make<UIFuelBlock>("Master_Message", count);
		Scene.Text("MasterText", master.transform, "Collect this fruit to refuel");
		master.fruitSlice = Slice("uiFruitSlice", master.transform);

		// PAUSE
		Scene.Text("PauseTitle", pause, "Paused");
		Scene.Button("Btn_resume", pause, ui, "ClickResume", "Resume");
		Scene.Button("Btn_retry", pause, ui, "ClickRetry", "Restart");
		Scene.Button("Btn_home", pause, ui, "ClickHome", "Home");
		Scene.Button("Btn_mode", pause, ui, "ClickMode", "Mode select");
		Scene.Button("Btn_help", pause, ui, "ClickHelp", "Help");

		// GAMEOVER: lap and score, banners, stars and the ways on.
		UIGameOver result = Scene.Make<UIGameOver>("GameOver", over);
		Scene.Text("GameOverTitle", over, "Game over");
		result.totalLap = Scene.Text("TotalLap", result.transform);
		result.textScore = Scene.Text("TotalScore", result.transform);
		result.bestScore = Banner("BestScore", result.transform, "New best score!");
		result.unlock = Banner("Unlock", result.transform, "Next mode unlocked!");
		Scene.Stars("Result", result.transform);
		result.nextRaceButton = Scene.Button("Btn_nextRace", result.transform, ui, "ClickNextRace", "Next race");
		result.playAgainButton = Scene.Button("Btn_retry", result.transform, ui, "ClickRetry", "Play again");
		Scene.Button("Btn_home", over, ui, "ClickHome", "Home");
		Scene.Button("Btn_mode", over, ui, "ClickMode", "Mode select");
		Scene.Button("Btn_help", over, ui, "ClickHelp", "Help");
		Scene.Button("Btn_facebook", over, ui, "ClickFacebook", "Share on Facebook");
		Scene.Button("Btn_twitter", over, ui, "ClickTwitter", "Share on Twitter");

		// HELP: the pages, their dots and the way back.
		UIScrollList list = Scene.Make<UIScrollList>("HelpList", help);
		// The four pages match the dots' pageCount of 4 set below.
		list.itemCount = 4;
		for (int i = 1; i <= 4; i++) Sprite("HelpPage" + i, list.transform);
		DotControl dots = Scene.Make<DotControl>("Dots", help);
		dots.transform.localPosition = Scene.At(0, -260, 0);
		dots.helpScroll = list;
		dots.pageCount = 4;
		dots.space = 10f;
		dots.dotOn = Host.MakePrefab(Scene.Make("Dot_on", null, typeof(UIButton)));
		dots.dotOff = Host.MakePrefab(Scene.Make("Dot_off", null, typeof(Dot)));
		Scene.Button("Btn_back", help, ui, "ClickBack", "Back");

		// LOADING: the citrus fact and the continue button.
		LoadingScene load = Scene.Make<LoadingScene>("LoadingScene", loading);
		load.errorText = Scene.Text("ErrorText", load.transform);
		load.loadingText = Scene.Text("LoadingText", load.transform, "Loading...");
		load.continueButton = Scene.Button("Btn_continue", load.transform, ui, "ClickLoadOut", "Continue");
		CitrusFact fact = Scene.Make<CitrusFact>("CitrusFact", loading);
		fact.image = Scene.Make("FactImage", fact.transform);
		fact.factText = Scene.Text("FactText", fact.transform);

		// STARTRACE: the mode's text and fruit page, and the start button.
		UIStartRace race = Scene.Make<UIStartRace>("StartRace", start);
		Scene.Text("InfoText", race.transform);
		// One page per mode, from index 0 (BEGINNER) to 4 (MASTER).
		race.pages = new GameObject[5];
		string[] modes = { "BEGINNER", "NOVICE", "ADVANCED", "EXPERT", "MASTER" };
		for (int i = 0; i < 5; i++)
		{
			race.pages[i] = Scene.Make("Page" + modes[i], race.transform);
			Sprite("Fruits", race.pages[i].transform);
		}
		Scene.Button("Btn_startRace", start, ui, "ClickStartRace", "Start race");

		// The sprites draw from the game atlas that both scenes share.
		Scene.Atlas(control.transform, Level0.UIGame);
	}
}

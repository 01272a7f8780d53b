/*
 * Starts a race through the menus, stops the spawner and puts chosen pooled objects in the car's
 * path, then steps game time with commands and reads the HUD score, floating text, fuel slices,
 * damage ticker and the game's static counters. Race must run first in any test using Put, X,
 * Damage or Tick, since they read the ui and spawner it sets. Most waits are sized to the game's
 * timings, such as a three-second boost or slip, so a timing change in the game will show up here.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The race itself, driven through the menus as the start command does.
public class RaceTests : GameTest
{
	/// <summary>
	/// Set only by Race; tests that call Launch and ToLevel1 themselves leave both null.
	/// </summary>
	UIInGameManager ui;
	ObjectManager spawner;

	// A running race of the mode; the spawner stopped and its odds at nothing, so the car meets only what a test puts on the road.
	void Race(string mode = "beginner")
	{
		Launch();
		// Any other mode is saved as unlocked and the app restarted, so the menu offers its button
		// for ToRace to tap.
		if (mode != "beginner") { GameData.currentUnlockMode = mode.ToUpper(); GameData.SaveGameData(); Restart(); }
		ToRace(mode);
		ui = Object.FindObjectOfType(typeof(UIInGameManager)) as UIInGameManager;
		spawner = ui.objectMrg;
		// One chained assignment puts all four odds to 0 before Stop.
		spawner.collectableRatio = spawner.staticObstaclesRatio = spawner.logoCollectableRatio = spawner.wrenchCollectableRatio = 0;
		spawner.Stop();
	}

	// A pooled object of that name, not on the road yet, moved into the car's path.
	Objects Put(string name, float ahead = 5f)
	{
		// Matches on the GameObject's name, finds Objects in its children and takes the first not
		// on screen; First throws if every instance of that name is already out.
		Objects o = Host.SceneObjects().Where(g => g.name == name).Select(g => g.GetComponentInChildren<Objects>()).First(x => !x.isInScreen);
		Vector3 at = ui.car.carContainer.transform.position + ui.car.transform.forward * ahead;
		(o is MovingObstacle ? o.transform.parent : o.transform).position = new Vector3(at.x, 0.13f, at.z);
		// 0.3 seconds lets the car reach an object 5 units ahead and collide.
		Run("wait 0.3");
		return o;
	}

	// The obstacles on the road and where they stand.
	static string[] Road() { return Host.SceneObjects().Where(g => g.GetComponent<Obstacle>() != null && g.transform.position.y > 0).Select(g => g.GetHashCode() + "@" + g.transform.position).ToArray(); }
	float X() { return ui.car.carContainer.transform.localPosition.x; }
	/// <summary>
	/// The HUD shows thousands separators, so "1,500" is read as 1500.
	/// </summary>
	static int Score() { return int.Parse(Live("Score").GetComponent<UIButton>().Text.Replace(",", "")); }
	static string Floating() { return Live("FloatingText")?.GetComponent<SpriteText>().Text; }
	static bool Shown(Component c) { return Host.IsLive(c.gameObject) && c.renderer.enabled; }
	/// <summary>
	/// Each active slice adds its alpha, full ones 1 and a fading one less; a reading of 8.8 to 9
	/// means nine full slices with the tenth nearly gone.
	/// </summary>
	static float Fuel() { return Host.SceneObjects().Where(g => g.name.StartsWith("Slice") && g.active).Sum(g => g.renderer.material.color.a); }

	// The damage bar's reading, 0 to 100, once the ticker has come to rest.
	int Damage()
	{
		Run("wait 1.5");
		UIDamage bar = ui.uiDamageBar;
		// Maps the ticker between startPos and endPos to 0 to 100: halfway between them rounds to
		// 50.
		return Mathf.RoundToInt((GameObject.Find("Damage/Bar Ticker").transform.localPosition.x - bar.startPos) / (bar.endPos - bar.startPos) * 100f);
	}

	// What the next distance tick adds to the score on the HUD.
	int Tick()
	{
		int before = Score();
		// Polls at most 100 steps of 0.02 s, two seconds in all; gives 0 if the score never moved.
		for (int i = 0; i < 100 && Score() == before; i++) Run("wait 0.02");
		return Score() - before;
	}

	[Fact]
	public void TheCarGoesRoundTheLoopHeldAtEitherWallAndDistanceAddsTheLap()
	{
		Race();
		// Lifting the road by 2 checks that the car follows it, which the height check at the end
		// confirms.
		foreach (string name in new[] { "Car", "WaypointsContainer", "Track", "FinishLine" }) GameObject.Find(name).transform.position += Vector3.up * 2;	// the road up a hill
		Assert.Equal(1, Tick());
		Run("tilt 0.6", "wait 1.5");
		// Exact equality means the car is held at the wall, not just near it; a positive tilt
		// steers to the negative side.
		Assert.Equal(-CarController.WALL_LIMIT, X());
		Run("tilt -0.6", "wait 2");
		Assert.Equal(CarController.WALL_LIMIT, X());
		Run("tilt 0", "wait 15");
		Assert.Equal("2", Live("LapCount").GetComponent<UIButton>().Text);
		Assert.InRange(ui.car.transform.position.magnitude, 148f, 152f);		// still on the circle of waypoints
		Assert.Equal(0.3f, ui.car.carContainer.transform.localPosition.y, 3);	// on the road, not climbing off it
		// On lap 2 each distance tick adds 2, against 1 on lap one.
		Assert.Equal(2, Tick());
	}

	[Fact]
	public void AFingerDownBoostsThreeSecondsHeldDoublePointsLiftingEndsBoth()
	{
		Race();
		Run("wait 2.5", "touch down");
		Assert.True(Shown(ui.uiBoost.uiBoost) && !Shown(ui.uiBoost.uiBoostGlow));
		Vector3 from = ui.car.transform.position;
		Run("wait 0.02");
		// The move over one 0.02 s wait must equal the speed plus BOOST_SPEED, to three places.
		Assert.Equal(ui.car.speed + CarController.BOOST_SPEED, (ui.car.transform.position - from).magnitude, 3);
		Run("wait 3");
		Assert.True(Constants.b_isDoublePoint && Shown(ui.uiBoost.uiBoostGlow) && !Shown(ui.uiBoost.uiBoost));
		int score = Score();
		Put("FRUIT_Lemon");
		Assert.Equal("+200", Floating());
		// The range leaves room for distance ticks landing during the wait; the catch alone gives
		// 200.
		Assert.InRange(Score() - score, 200, 210);
		Run("touch up");
		Assert.False(Constants.b_isDoublePoint || Shown(ui.uiBoost.uiBoost) || Shown(ui.uiBoost.uiBoostGlow));
	}

	[Fact]
	public void ABoostLiftedBeforeThreeSecondsNeverDoublesAndANewPressStartsAgain()
	{
		Race();
		Run("touch down", "wait 2.5");
		Put("FRUIT_Lemon");
		Assert.Equal("+100", Floating());
		// Lifting and pressing again restarts the count: 2.5 s into the new press there is no
		// doubling, 3.1 s in there is.
		Run("touch up", "touch down", "wait 2.5");
		Assert.False(Constants.b_isDoublePoint);
		Run("wait 0.6");
		Assert.True(Constants.b_isDoublePoint);
	}

	[Fact]
	public void AFruitScoresAHundredIsCountedAndGivesBackASlice()
	{
		Race();
		Run("wait 3.2");
		// 3.2 s in, one slice has already faded, leaving just under nine.
		Assert.InRange(Fuel(), 8.8f, 9f);
		int score = Score();
		Put("FRUIT_KeyLime");
		Assert.Equal("+100", Floating());
		Assert.InRange(Score() - score, 100, 105);
		Assert.Equal(1, GameData.in_lime);
		Assert.Equal(1, Constants.in_lime);
		Assert.Equal(1, GameData.GetCitrusCollector());
		// The fruit gives back the faded slice, bringing fuel close to 10.
		Assert.InRange(Fuel(), 9.8f, 10f);
	}

	[Fact]
	public void AFirstRunDrawsTheFreeFruitWhateverElseIsOnScreen()
	{
		Launch();
		ToLevel1();
		ObjectManager manager = Object.FindObjectOfType(typeof(ObjectManager)) as ObjectManager;
		ObjectContainer beginner = manager.collectablesBEGINNER, novice = manager.collectablesNOVICE;
		Transform car = GameObject.Find("Car").transform;
		foreach (ObjectContainer pool in new[] { beginner, novice })
			for (int i = 0; i < pool.prefabs.Length - 1; i++) pool.prefabs[i].transform.position = car.position + car.forward * (40 + i * 2);
		Run("wait 0.1");
		// Each of loopObject draws must give the last prefab, with or without a FRUIT filter.
		for (int i = 0; i < beginner.loopObject; i++) Assert.Same(beginner.prefabs[^1], beginner.GetRandomPrefab());
		for (int i = 0; i < novice.loopObject; i++) Assert.Same(novice.prefabs[^1], novice.GetRandomPrefab(new[] { "FRUIT" }));
	}

	[Fact]
	public void AModeOfOneFruitKindShowsItOnEverySlice()
	{
		Launch();
		ToLevel1();
		Constants.a_inFruitsType = new[] { (int)Collectable.TYPE.Lemon };
		Run("wait 1.6", "tap Btn_continue");
		// With a single fruit type set before Continue, all slices share one first uv, so Distinct
		// leaves one value.
		Assert.Single(Host.SceneObjects().Where(g => g.name.StartsWith("Slice")).Select(g => g.GetComponent<MeshFilter>().mesh.uv[0]).Distinct());
	}

	[Fact]
	public void InMasterOnlyTheLapsFruitRefuelsOthersJustScore()
	{
		Race("master");
		Run("wait 3.2");
		float fuel = Fuel();
		Assert.InRange(fuel, 3.8f, 4f);
		int score = Score();
		// Murcott when the lap's fruit index is 0, Lemon otherwise.
		Collectable.TYPE other = Constants.in_fruitType == 0 ? Collectable.TYPE.Murcott : Collectable.TYPE.Lemon;
		Put("FRUIT_" + other);
		Assert.Equal("+100", Floating());
		Assert.InRange(Score() - score, 100, 110);
		// The catch scores but gives no slice, so fuel has kept falling.
		Assert.True(Fuel() < fuel);
		Put("FRUIT_" + (Collectable.TYPE)Constants.in_fruitType);
		Assert.InRange(Fuel(), 4.8f, 5f);
	}

	[Fact]
	public void ObstaclesMoveTheDamageBarAndAFullBarCrashesTheRaceOut()
	{
		Race();
		Objects crate = Put("OBS_CRATE_A");
		Assert.NotEqual(Vector3.zero, crate.rigidbody.velocity);	// knocked away
		Assert.Equal(20, Damage());
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);		// back in the pool at rest
		Put("OBS_BARREL_LARGE");
		// A large barrel adds 40: 20 to 60, then 60 to 100, which ends the race.
		Assert.Equal(60, Damage());
		Put("OBS_BARREL_LARGE");
		Assert.Equal(100, Damage());
		Run("wait 1");
		Assert.Equal(1, GameData.crashTotal);
		Assert.Equal("GAMEOVER", Panel());
	}

	[Fact]
	public void SmokeIsLightFromSixtyHeavyFromEightyAndGoesWithARepair()
	{
		Race();
		ui.uiDamageBar.ApplyDamage(59);
		Assert.False(ui.car.smoke.emit);
		ui.uiDamageBar.ApplyDamage(1);
		// 59 gives no smoke; one more point reaches 60 and light smoke at 15; 20 more reach 80 and
		// heavy smoke at 30.
		Assert.True(ui.car.smoke.emit && ui.car.smoke.minEmission == 15);
		ui.uiDamageBar.ApplyDamage(20);
		Assert.Equal(30, ui.car.smoke.minEmission);
		Put("WRENCH");
		Assert.False(ui.car.smoke.emit);
		// The wrench takes 50 off the 80, leaving 30.
		Assert.Equal(30, Damage());
	}

	[Fact]
	public void AnOilSlickSpinsTheCarThreeSecondsWithoutSteeringAndEndsTheBoost()
	{
		Race();
		Run("touch down", "wait 3.5");
		Quaternion heading = ui.car.carContainer.transform.rotation;
		Put("OIL_SLICK");
		Assert.True(Constants.b_isSlipping);
		Assert.False(Constants.b_isDoublePoint || Shown(ui.uiBoost.uiBoostGlow));
		Run("touch up", "tilt 0.6", "wait 1");
		// During the slip a full tilt moves the car not at all; only once the slip is over does it
		// move to the negative side.
		Assert.Equal(0f, X());
		Assert.NotEqual(heading, ui.car.carContainer.transform.rotation);
		Run("wait 1.4");
		Assert.Equal(0f, X());
		Run("wait 0.4");
		Assert.False(Constants.b_isSlipping);
		Assert.True(X() < 0f);
	}

	[Fact]
	public void ASecondSlickSpinsTheCarThreeSecondsFromTheSecond()
	{
		Race();
		Put("OIL_SLICK");
		Run("wait 1.7");
		Put("OIL_SLICK");
		// The second slick comes at about 2 s, so slipping lasts until about 5 s: still on at 4.5
		// s, off by 5 s.
		Run("wait 2.5");
		Assert.True(Constants.b_isSlipping);
		Run("wait 0.5");
		Assert.False(Constants.b_isSlipping);
	}

	[Fact]
	public void AWrenchRepairsFiftyALogoGivesAThousandAndFiveSecondsWithoutDamage()
	{
		Race();
		Put("OBS_CRATE_A");
		Assert.Equal(20, Damage());
		Put("OBS_HAYBALE_A");
		// A hay bale adds 15: 20 becomes 35, and the wrench's 50 brings it down to 0, not below.
		Assert.Equal(35, Damage());
		Put("WRENCH");
		Assert.Equal("REPAIR", Floating());
		Assert.Equal(0, Damage());
		int score = Score();
		Put("LOGO");
		Assert.Equal("INVINCIBLE +1000", Floating());
		Assert.InRange(Score() - score, 1000, 1005);
		Put("OBS_CRATE_B");
		// Just after the logo the crate does no damage; over 5 s later it adds 20 again.
		Assert.Equal(0, Damage());
		Run("wait 3.5");
		Put("OBS_CRATE_A");
		Assert.Equal(20, Damage());
	}

	[Fact]
	public void AtMostTwoLogosEachFlankedByObstaclesAndTwoWrenchesALap()
	{
		Race();
		Run("tilt 0.6");
		spawner.logoCollectableRatio = spawner.wrenchCollectableRatio = 1;
		// Init starts the spawner again with the logo and wrench odds at 1.
		spawner.Init();
		Run("wait 0.2");
		Vector3 logo = Host.SceneObjects().First(g => g.name == "LOGO" && g.transform.position.y > 0).transform.position;
		// Flanked at 5.5 (both flanks may draw the same crate, which is not on screen yet).
		Assert.Contains(Host.SceneObjects(), g => g.GetComponent<Obstacle>() != null && Mathf.Abs(Vector3.Distance(g.transform.position, logo) - 5.5f) < 0.01f);
		Run("wait 10");
		Assert.Equal(2, Constants.in_logoCount);
		Assert.Equal(2, Constants.in_wrenchCount);
		ui.uiLapCount.UpdateLap();
		// UpdateLap clears both counts, and spawning logos resumes within three seconds.
		Assert.Equal(0, Constants.in_logoCount + Constants.in_wrenchCount);
		Run("wait 3");
		Assert.True(Constants.in_logoCount > 0);
	}

	[Fact]
	public void TheSlicesFadeOneByOneThenTheCarRollsToAStopAndTheRaceEnds()
	{
		Race();
		Run("wait 1.5");
		Assert.InRange(Fuel(), 9.4f, 9.6f);
		Run("wait 1.7");
		Assert.InRange(Fuel(), 8.8f, 9f);
		// Slices of 0.1 s empty the bar within the next wait.
		ui.uiFruitBar.timeForEachSlice = 0.1f;
		Run("wait 3");
		Assert.Equal(0f, Fuel());
		// With no fuel the car slows but the race goes on until it has stopped, then one no-fuel
		// end is counted.
		Assert.True(ui.car.speed < 1f && !Constants.IS_GAME_OVER);
		Run("wait 5");
		Assert.Equal(0f, ui.car.speed);
		Assert.Equal(1, GameData.noFuelTotal);
		Assert.Equal("GAMEOVER", Panel());
	}

	[Fact]
	public void AFruitCaughtWhileRunningDryRefuelsAndTheCarPicksUpSpeed()
	{
		Race();
		ui.uiFruitBar.timeForEachSlice = 0.1f;
		Run("wait 4");
		float slowing = ui.car.speed;
		// Slices go back to 3 s so the caught fruit's slice is still there when read.
		ui.uiFruitBar.timeForEachSlice = 3f;
		Put("FRUIT_Lemon", 4f);
		Assert.True(Fuel() > 0.8f && ui.car.speed > slowing);
	}

	[Fact]
	public void CrossingTheLineAddsALapSpeedsUpAndInMasterShowsTheNextFruit()
	{
		Race("master");
		Run("wait 3.2");
		float speed = ui.car.speed;
		int fruit = Constants.in_fruitType;
		// The appear rate is private, so it is read through reflection before and after the lap.
		FieldInfo rate = typeof(ObjectManager).GetField("f_appearRate", BindingFlags.NonPublic | BindingFlags.Instance);
		float every = (float)rate.GetValue(spawner);
		GameObject line = GameObject.Find("FinishLine");
		line.transform.position = ui.car.transform.position + ui.car.transform.forward * 5f;
		Run("wait 0.3");
		Assert.Equal("2", Live("LapCount").GetComponent<UIButton>().Text);
		// One crossing raises the speed by twice SPEED_INCREASE, to four places.
		Assert.Equal(speed + 2 * CarController.SPEED_INCREASE, ui.car.speed, 4);
		Assert.True((float)rate.GetValue(spawner) < every);		// objects come more often
		Assert.True(Live("LapComplete") != null && Live("uiFruitSlice") != null);
		Assert.NotEqual(fruit, Constants.in_fruitType);
		Run("wait 1.5");
		// The lap banner is gone 1.5 s later.
		Assert.Null(Live("LapComplete"));
	}

	[Fact]
	public void PauseStopsTheCarTheFuelAndTheSpawningResumeRestartsThem()
	{
		Race();
		spawner.staticObstaclesRatio = 1;
		spawner.Init();
		Run("tilt 0.6", "wait 1", "tap Btn_pause");
		Assert.Equal("PAUSE", Panel());
		Vector3 car = ui.car.transform.position;
		float fuel = Fuel();
		string[] road = Road();
		Run("wait 3");
		Assert.Equal(car, ui.car.transform.position);
		Assert.Equal(fuel, Fuel());
		// Same objects at the same places while paused.
		Assert.Equal(road, Road());
		Run("tap Btn_resume");
		Assert.Equal("GAME", Panel());
		// After Resume, waits up to 70 steps of 0.02 s for an obstacle not in the paused snapshot.
		for (int frames = 0; !Road().Except(road).Any(); frames++) { Assert.True(frames < 70); Run("wait 0.02"); }	// placed anew
		Assert.True(Fuel() < fuel && (ui.car.transform.position - car).magnitude > 2f);
	}
}

/*
 * Checks traffic spawning and obstacle stopping, coin generation and collection, powerup timers,
 * conflicts and effects, and crash handling with revive and game over. The base constructor
 * registers resources under the paths these tests rely on: powerup settings, the DistanceManager
 * prefab and a main car prefab. That car has a logic object, a collidable body, and sensors and
 * crash handlers under the body. Helpers build objects inactive so fields are set before Awake,
 * and make colliders on a chosen layer that are fed to trigger handlers through Host.Send. Other
 * helpers create powerup assets from effect types and fill arrays of a game class's private nested
 * element type by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TypeReferences;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public abstract class Jobs6to9Test : GameTest
{
	/// <summary>
	/// Main car template shared by the tests; SpawnMainCar instantiates it, and the same prefab is
	/// registered under MainCars/0 NimiCar.
	/// </summary>
	protected readonly GameObject CarPrefab;

	protected Jobs6to9Test()
	{
		var settings = ScriptableObject.CreateInstance<PowerupManagerSettings>();
		// The powerup test sees blinking by 2.2 s into a 3 s powerup and not at 1 s, in line with
		// this one-second window before the end.
		settings.ActivateBlinkTime = 0.5f;
		settings.DeactivateBlinkTime = 1f;
		Host.AddResource("Powerups/PowerupManagerSettings", settings);
		Host.AddResource("Managers/DistanceManager", Host.Prefab("DistanceManager", g => { g.AddComponent<AudioSource>(); g.AddComponent<DistanceManager>(); }));
		CarPrefab = Host.Prefab("0 NimiCar", root =>
		{
			root.AddComponent<Car>();
			GameObject logic = Child(root, "Logic");
			logic.AddComponent<Blackboard>();
			// CarStop takes its stop signal from the CarInput added in the same statement.
			Set(logic.AddComponent<CarStop>(), "StopTrigger", logic.AddComponent<CarInput>());
			logic.AddComponent<CarSteer>();
			// The body sits on the MainCar layer with the Player tag, which the coin, crash and
			// trigger tests check against.
			GameObject body = Child(root, "Body", SRLayers.MainCar, "Player");
			body.AddComponent<BoxCollider>();
			Set(body.AddComponent<CarLogicBody>(), "_carLogic", logic.transform);
			Set(body.AddComponent<CarRigidBody>(), "_mainCollider", body);
			// The Broken and Pit children let the crash tests reach ChangeModelOnCrash and the
			// PitSensor through GetComponentInChildren.
			Child(body, "Broken").AddComponent<ChangeModelOnCrash>();
			Set(Child(body, "Pit").AddComponent<PitSensor>(), "_steer", logic.GetComponent<CarSteer>());
			var main = root.AddComponent<MainCar>();
			Set(main, "_rigidbody", body.transform);
			Set(main, "_logicbody", logic.transform);
			root.AddComponent<MainCarSounds>();
		});
		Host.AddResource("MainCars/0 NimiCar", CarPrefab);
	}

	protected MainCar SpawnMainCar() { return Object.Instantiate(CarPrefab).GetComponent<MainCar>(); }

	/// <summary>
	/// A child object on the given layer and tag, parented without keeping its world position, so
	/// it sits at the parent's origin.
	/// </summary>
	protected static GameObject Child(GameObject parent, string name, SRLayers layer = SRLayers.Default, string tag = "Untagged")
	{
		var go = new GameObject(name) { layer = (int)layer, tag = tag };
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// An object built inactive, so its fields are set before Awake.
	protected static GameObject Off(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A lone collider on the given layer and tag that belongs to no car; tests pass it to trigger
	/// handlers to check that they filter by layer or by owner.
	/// </summary>
	protected static Collider Other(SRLayers layer, string tag = "Untagged") { return new GameObject("Other") { layer = (int)layer, tag = tag }.AddComponent<BoxCollider>(); }

	/// <summary>
	/// The collider of the main car's body, which counts as the player in trigger handlers.
	/// </summary>
	protected static Collider BodyOf(MainCar car) { return car.RigidBody.GetComponent<Collider>(); }

	/// <summary>
	/// A powerup asset lasting time seconds; as the powerup tests show, zero acts once and ends,
	/// and a negative length never expires.
	/// </summary>
	protected static Powerup Power(float time, params Type[] effects)
	{
		var p = ScriptableObject.CreateInstance<Powerup>();
		p.TimeLength = time;
		// Each effect type is stored as a ClassTypeReference, so one asset can carry several
		// effects.
		foreach (Type t in effects) p.Effects.Add(new ClassTypeReference(t));
		return p;
	}

	protected static PowerupManager Powerups { get { return PowerupManager.Instance; } }
	protected static GameStateEvents Game { get { return GameStateEvents.Instance; } }
	/// <summary>
	/// Checks the shared effect instance the manager keeps for each type, not any particular
	/// powerup.
	/// </summary>
	protected static bool Active<T>() where T : PowerupEffect { return Powerups.GetPowerupEffect<T>().IsActive; }

	// An array of a game class's private serializable element type.
	protected static Array Slots(Type owner, string type, int count, Action<object, int> fill)
	{
		// Looked up by its simple name among the owner's non-public nested types.
		Type t = owner.GetNestedType(type, BindingFlags.NonPublic);
		Array a = Array.CreateInstance(t, count);
		for (int i = 0; i < count; i++)
		{
			// Passing true allows non-public constructors, which the private element type needs.
			object s = Activator.CreateInstance(t, true);
			fill(s, i);
			a.SetValue(s, i);
		}
		return a;
	}
}

public class Jobs6to9TrafficTests : Jobs6to9Test
{
	/// <summary>
	/// Traffic car template with a colorized renderer, an obstacle sensor with two box colliders, a
	/// police alarm stop and a move limit.
	/// </summary>
	static GameObject TrafficPrefab(string name = "Sedan")
	{
		return Host.Prefab(name, root =>
		{
			root.AddComponent<Car>();
			root.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			Set(root.AddComponent<Colorization>(), "_renderers", new Renderer[] { root.GetComponent<MeshRenderer>() });
			GameObject sensorGo = Child(root, "Sensor");
			var sensor = sensorGo.AddComponent<ObstacleSensor>();
			// The shortened cortage collider starts disabled; the collider added earlier is set as
			// the default.
			var shortBox = sensorGo.AddComponent<BoxCollider>();
			shortBox.enabled = false;
			Set(sensor, "_defaultCollider", sensorGo.GetComponent<BoxCollider>());
			Set(sensor, "_cortageCollider", shortBox);
			var police = root.AddComponent<PoliceAlarmStop>();
			Set(police, "_distanceFromCenter", 5f);
			Set(police, "_minDistanceFromCenter", 1f);
			var stop = root.AddComponent<CarStop>();
			Set(stop, "StopTrigger", sensor);
			// CarStop listens to both the sensor and the police alarm stop.
			Set(stop, "StopTriggers", new MonoBehaviour[] { police });
			root.AddComponent<CarMoveLimit>();
		});
	}

	static CarList Cars(params GameObject[] prefabs)
	{
		var list = ScriptableObject.CreateInstance<CarList>();
		list.Elements = prefabs.Select(p => new CarList.ListElement { Prefab = p, RandomizerWeight = 1 }).ToArray();
		return list;
	}

	/// <summary>
	/// Spawner built inactive so its fields are set before Awake; equal minimum and maximum
	/// intervals of 0.1 s make spawning steady.
	/// </summary>
	static CarSpawner Spawner(CarList cars, Transform parent = null, float speed = 1, ColorSchemeList colors = null)
	{
		GameObject go = Off("Spawner");
		go.transform.SetParent(parent, false);
		var s = go.AddComponent<CarSpawner>();
		Set(s, "Cars", cars);
		Set(s, "PossibleColors", colors);
		Set(s, "SpeedMultiplier", speed);
		// Any speed other than 1 also sets DontReactOnChangeLanePriority.
		Set(s, "DontReactOnChangeLanePriority", speed != 1);
		Set(s, "HardDistance", 1000f);
		Set(s, "IntervalEasy", new MinMaxFloat { Min = 0.1f, Max = 0.1f });
		Set(s, "IntervalHard", new MinMaxFloat { Min = 0.1f, Max = 0.1f });
		go.SetActive(true);
		return s;
	}

	/// <summary>
	/// Instantiated cars are found by the (Clone) suffix Unity appends to the prefab name.
	/// </summary>
	static List<GameObject> Spawned(string name) { return Object.FindObjectsOfType<Car>().Where(c => c.name == name + "(Clone)").Select(c => c.gameObject).ToList(); }

	[Fact]
	public void J6_Traffic_SpawnedCarTakesParametersStopsForObstacleAndGoesWhenFar()
	{
		MainCar main = SpawnMainCar();
		var scheme = ScriptableObject.CreateInstance<ColorScheme>();
		scheme.MainColor = Color.blue;
		var colors = ScriptableObject.CreateInstance<ColorSchemeList>();
		colors.Elements = new[] { new ColorSchemeList.ListElement { Scheme = scheme, RandomizerWeight = 1 } };
		// With speed multiplier 3 and a blue scheme, the spawned car gets MaxSpeed 60,
		// acceleration 15 and deceleration 270, loses its PoliceAlarmStop and has blue in the
		// material's _MainColor.
		Spawner(Cars(TrafficPrefab()), speed: 3, colors: colors).transform.position = new Vector3(1.5f, 0, 40);
		Host.Run(0.05f);
		GameObject car = Spawned("Sedan").Single();
		Assert.Equal(60f, car.GetComponent<CarMove>().MaxSpeed);
		Assert.Equal(15f, car.GetComponent<CarStop>().Acceleration);
		Assert.Equal(270f, car.GetComponent<CarStop>().Deceleration);
		Assert.Null(car.GetComponent<PoliceAlarmStop>());
		Assert.Equal(Color.blue, car.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_MainColor"));
		// An object on the Car layer entering the sensor brings the car to a stop within 0.5 s.
		Host.Send(car.GetComponentInChildren<ObstacleSensor>(), "OnTriggerEnter", Other(SRLayers.Car));
		Host.Run(0.5f);
		Assert.Equal(0f, car.GetComponent<CarMove>().Speed);
		var far = Make<DestroyIfFarFromMainCar>();
		// 60 units ahead of a main car at the origin is near enough for the marker to stay.
		far.transform.position = Vector3.forward * 60;
		Host.Step();
		Assert.True(far != null);
		// Moving the main car to z -100 puts the marker 160 units away and the traffic car about
		// 140, and one step destroys both.
		main.LogicBody.position = new Vector3(0, 0, -100);
		Host.Step();
		Assert.True(car == null && far == null);
		NoErrors();
	}

	[Fact]
	public void SpawnParameters_KeepOnePerTypeLaterWins()
	{
		// Null entries are skipped and a later parameter of the same type replaces an earlier one:
		// multiplier 3 wins over 2.
		var first = new SpawnParameters(new SpeedMultiplierSpawnParameter(2), null, new SpeedMultiplierSpawnParameter(3));
		// Copying keeps the earlier parameters and lets the new ones override them: 4 replaces 3,
		// and the shortening parameter is added.
		var copy = new SpawnParameters(first, new SpeedMultiplierSpawnParameter(4), new ObstacleSensorShorteningSpawnParameter());
		Assert.Equal(3f, first.GetParameter<SpeedMultiplierSpawnParameter>().Multiplier);
		Assert.Null(first.GetParameter<ObstacleSensorShorteningSpawnParameter>());
		Assert.Equal(4f, copy.GetParameter<SpeedMultiplierSpawnParameter>().Multiplier);
		Assert.NotNull(copy.GetParameter<ObstacleSensorShorteningSpawnParameter>());
	}

	[Fact]
	public void Cortage_OncePerSector_FollowersShortenTheirSensor()
	{
		SpawnMainCar();
		GameObject follower = TrafficPrefab("Follower");
		// Cortage prefab with two slots, each holding a child location and the follower prefab,
		// built through Slots because the element type is private.
		GameObject cortage = Host.Prefab("Cortage", g => Set(g.AddComponent<Cortage>(), "_cars", Slots(typeof(Cortage), "CortageCar", 2, (s, i) =>
		{
			Set(s, "Location", Child(g, "Slot" + i).transform);
			Set(s, "Prefab", follower);
		})));
		var sector = Make<OptRoadSector>();
		sector.transform.position = Vector3.forward * 30;
		// Spawner under a sector at z 30 that chooses with equal weight between the cortage and a
		// sedan.
		Spawner(Cars(cortage, TrafficPrefab()), sector.transform);
		Host.Run(1.5f);
		// After 1.5 s several sedans exist, but the cortage came only once, so there are exactly
		// two followers.
		Assert.True(Spawned("Sedan").Count > 3);
		List<GameObject> followers = Spawned("Follower");
		Assert.Equal(2, followers.Count);
		// Of the two followers, only one has its second, cortage sensor collider enabled.
		Assert.Equal(new[] { false, true }, followers.Select(f => f.GetComponentsInChildren<BoxCollider>()[1].enabled));
		NoErrors();
	}

	[Fact]
	public void ObstacleSensor_IgnoresItsOwnCar()
	{
		SpawnMainCar();
		var car = (GameObject)Object.Instantiate(TrafficPrefab());
		var sensor = car.GetComponentInChildren<ObstacleSensor>();
		// A trigger from the sensor's own collider does not count as an obstacle.
		Host.Send(sensor, "OnTriggerEnter", sensor.GetComponent<BoxCollider>());
		Assert.False(sensor.ShouldStop);
		Collider other = Other(SRLayers.Car);
		Host.Send(sensor, "OnTriggerEnter", other);
		Assert.True(sensor.ShouldStop);
		Host.Send(sensor, "OnTriggerExit", other);
		Assert.False(sensor.ShouldStop);
	}

	[Fact]
	public void OncomingSpawner_PlayerOnly_RightLaneAfterStart()
	{
		MainCar main = SpawnMainCar();
		GameObject go = Off("Oncoming");
		var spawner = go.AddComponent<OncomingCarSpawner>();
		Set(spawner, "Cars", Cars(TrafficPrefab()));
		Set(spawner, "LeftSpawnPoint", Child(go, "L").transform);
		Set(spawner, "RightSpawnPoint", Child(go, "R").transform);
		Set(spawner, "SpeedMultiplier", 2f);
		go.transform.Find("R").position = Vector3.right * 5;
		go.SetActive(true);
		void Pass(Collider car) { for (int i = 0; i < 30; i++) Host.Send(go, "OnTriggerEnter", car); }
		// A stranger on the MainCar layer spawns nothing; only the main car's own body does.
		Pass(Other(SRLayers.MainCar));
		Assert.Empty(Spawned("Sedan"));
		Pass(BodyOf(main));
		Assert.NotEmpty(Spawned("Sedan"));
		// Before the start every oncoming car appears at x 0, the left point at the origin, with
		// MaxSpeed 40 from the multiplier of 2.
		Assert.All(Spawned("Sedan"), c => Assert.Equal(new Vector2(0, 40), new Vector2(c.transform.position.x, c.GetComponent<CarMove>().MaxSpeed)));
		Game.FireStartGame();
		Pass(BodyOf(main));
		// Once the game has started, the right spawn point at x 5 is used as well.
		Assert.Contains(Spawned("Sedan"), c => c.transform.position.x == 5f);
	}

	static BoxCollider Crossroad(bool onMainRoad)
	{
		GameObject go = Off("Crossroad");
		// The field is set while the object is inactive; the returned BoxCollider is the one whose
		// enabled state the tests check.
		Set(go.AddComponent<CrossroadTrigger>(), "_placedOnMainCarRoad", onMainRoad);
		go.SetActive(true);
		return go.GetComponent<BoxCollider>();
	}

	[Fact]
	public void PolicePowerup_StopsCrossingCarsAndSwitchesCrossroads()
	{
		SpawnMainCar();
		// A traffic car at x 6 facing -x (yaw 270), heading toward the main road.
		var car = (GameObject)Object.Instantiate(TrafficPrefab(), new Vector3(6, 0, 20), Quaternion.Euler(0, 270, 0));
		BoxCollider side = Crossroad(false), main = Crossroad(true);
		GameObject unused = Off("Crossroad");
		Set(unused.AddComponent<CrossroadTrigger>(), "_alwaysDeactivated", true);
		unused.SetActive(true);
		// After setup the always-deactivated trigger is destroyed, the side crossroad is off and
		// the one on the main road is on.
		Host.Run(0.05f);
		Assert.True(unused == null);
		Assert.False(side.enabled);
		Assert.True(main.enabled);
		Game.FireStartGame();
		// A powerup lasting 2 s that carries both crossroad effects.
		Powerups.ActivatePowerup(Power(2, typeof(PECarsStopBeforeCrossroad), typeof(PEOncomingCarsDontStopBeforeCrossroad)));
		Host.Run(1f);
		// Within 1 s the crossing car halts between x 1 and 5, before the main road, and the two
		// crossroads swap their enabled state.
		Assert.Equal(0f, car.GetComponent<CarMove>().Speed);
		Assert.InRange(car.transform.position.x, 1f, 5f);
		Assert.True(side.enabled);
		Assert.False(main.enabled);
		// At 2.1 s the powerup has ended: the car moves again and the crossroads are back to their
		// first state.
		Host.Run(1.1f);
		Assert.True(car.GetComponent<CarMove>().Speed > 0);
		Assert.False(side.enabled);
		Assert.True(main.enabled);
		NoErrors();
	}
}

public class Jobs6to9CoinTests : Jobs6to9Test
{
	/// <summary>
	/// Coin prefab with six layer models (one per GOList slot), a shared glow prefab and the five
	/// pile views that the multiplier powerups switch.
	/// </summary>
	static GameObject CoinPrefab()
	{
		return Host.Prefab("Coin", g =>
		{
			g.AddComponent<BoxCollider>();
			g.AddComponent<Rigidbody>();
			var coin = g.AddComponent<Coin>();
			GameObject glow = Host.Prefab("Glow", null);
			Set(coin, "_glowPref", glow);
			Set(coin, "_santaGlowPref", glow);
			Set(coin, "_coinLayers", Slots(typeof(Coin), "GOList", 6, (s, i) => Set(s, "Models", new[] { Child(g, "Layer" + i) })));
			var views = g.AddComponent<CoinsValueByPowerup>();
			views.X1View = Child(g, "X1");
			views.X2View = Child(g, "X2");
			views.X3View = Child(g, "X3");
			views.X5View = Child(g, "X5");
			views.X7View = Child(g, "X7");
		});
	}

	/// <summary>
	/// Score object built inactive; its XmlBehaviorTree holds a one-leaf tree naming
	/// UpdateCoinsText, and SaveCoins writes the total when processed.
	/// </summary>
	static Blackboard ScoreHolder(Text text)
	{
		GameObject go = Off("Score");
		go.AddComponent<FlurryLogEvent>();
		go.AddComponent<ScoreReceiver>();
		go.AddComponent<UpdateCoinsText>().UiText = text;
		go.AddComponent<SaveCoins>();
		go.AddComponent<XmlBehaviorTree>().XmlTree = new TextAsset("<Node xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"LeafNode\" Action=\"UpdateCoinsText\" />") { name = "Jobs6to9Score" };
		go.SetActive(true);
		return go.GetComponent<Blackboard>();
	}

	[Fact]
	public void J7_Coins_GeneratedSetCollectedIntoScoresShownAndSaved()
	{
		// Ten coins are already saved, so one collected coin shows as 11.
		PlayerPrefs.SetInt("Coins", 10);
		MainCar main = SpawnMainCar();
		Blackboard score = ScoreHolder(Make<Text>());
		GameObject level = Off("Level");
		GameObject gen = Off("CoinsGenerator");
		gen.AddComponent<XmlBehaviorTree>();
		var coins = gen.AddComponent<GenerateCoins>();
		coins.StartChance = 1;
		coins.CoinPrefab = CoinPrefab();
		coins.NumbersOfCoins = new List<int> { 3 };
		gen.SetActive(true);
		var generator = level.AddComponent<OptLevelGenerator>();
		generator.RemoveDistance = -10;
		generator.AddDistance = 10;
		// The generator keeps sectors within 10 units around the car, taken from one clear
		// template and one obstacle template.
		Set(generator, "CoinsGenerator", coins);
		foreach (bool clear in new[] { true, false }) Set(Child(level, "Sector").AddComponent<OptRoadSector>(), "_noObstacles", clear);
		foreach (Transform sector in level.transform) sector.gameObject.SetActive(false);
		// Starting the game before the level activates lets its first sectors carry coins; the
		// road tests see none before the start.
		Game.FireStartGame();
		level.SetActive(true);
		Host.Step();
		Coin[] set = Object.FindObjectsOfType<Coin>();
		Assert.True(set.Length >= 3);
		// Coins sit in the lanes at x ±1.5.
		Assert.All(set, c => Assert.Equal(1.5f, Mathf.Abs(c.transform.position.x)));
		// Collecting removes the coin within 0.2 s, adds 1 to the blackboard Scores and updates
		// the text to the saved 10 plus 1.
		Host.Send(set[0], "OnTriggerEnter", BodyOf(main));
		Host.Run(0.2f);
		Assert.True(set[0] == null);
		Assert.Equal(1, score.GetValue<int>("Scores"));
		Assert.Equal("11", score.GetComponent<UpdateCoinsText>().UiText.text);
		score.GetComponent<SaveCoins>().Process();
		Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
		NoErrors();
	}

	[Fact]
	public void Coin_CollectedOnceByPlayer_NotAfterGameOver_MultipliedByPile()
	{
		MainCar main = SpawnMainCar();
		Blackboard score = ScoreHolder(Make<Text>());
		GameObject prefab = CoinPrefab();
		Coin a = Object.Instantiate(prefab).GetComponent<Coin>(), b = Object.Instantiate(prefab).GetComponent<Coin>();
		Host.Step();
		// A MainCar-layer collider that is not the main car's body collects nothing.
		Host.Send(a, "OnTriggerEnter", Other(SRLayers.MainCar));
		Assert.Equal(0, score.GetValue<int>("Scores"));
		// With X3 active one coin is worth 3; a second trigger on the same coin adds nothing.
		Powerups.ActivatePowerup(Power(-1, typeof(PECoinsX3)));
		Host.Send(a, "OnTriggerEnter", BodyOf(main));
		Host.Send(a, "OnTriggerEnter", BodyOf(main));
		Assert.Equal(3, score.GetValue<int>("Scores"));
		// After game over coins are no longer collected, and the untouched coin stays.
		Game.FireGameOver("test");
		Host.Send(b, "OnTriggerEnter", BodyOf(main));
		Assert.Equal(3, score.GetValue<int>("Scores"));
		Host.Run(0.5f);
		Assert.True(a == null);
		Assert.True(b != null);
		NoErrors();
	}

	[Fact]
	public void CoinPile_X7WinsOverOthersAndFallsBack()
	{
		SpawnMainCar();
		var coin = Object.Instantiate(CoinPrefab()).GetComponent<CoinsValueByPowerup>();
		Host.Step();
		Game.FireStartGame();
		// X7 for 1 s and X5 for 3 s together: 7 wins; when X7 ends the value falls to 5, and when
		// X5 ends it falls to 1 with the X1 view shown.
		Powerups.ActivatePowerup(Power(1, typeof(PECoinsX7)));
		Powerups.ActivatePowerup(Power(3, typeof(PECoinsX5)));
		Assert.Equal(7, coin.GetComponent<Coin>().Value);
		Assert.True(coin.X7View.activeSelf);
		Host.Run(1.1f);
		Assert.Equal(5, coin.GetComponent<Coin>().Value);
		Assert.False(coin.X7View.activeSelf);
		Host.Run(2f);
		Assert.Equal(1, coin.CurrentPileSize);
		Assert.True(coin.X1View.activeSelf);
		NoErrors();
	}
}

public class Jobs6to9PowerupTests : Jobs6to9Test
{
	/// <summary>
	/// Powerups passed to the manager's activation and deactivation events, in order.
	/// </summary>
	readonly List<Powerup> _activated = new List<Powerup>(), _ended = new List<Powerup>();

	void Listen()
	{
		Powerups.PowerupActivated += _activated.Add;
		Powerups.PowerupDeactivated += _ended.Add;
	}

	[Fact]
	public void J8_Powerups_ItemAheadSpeedsUpShowsTimerBlinksAndExpires()
	{
		MainCar main = SpawnMainCar();
		Powerup turbo = Power(3, typeof(PEMainCarSpeedUp));
		turbo.TimerIcon = new Sprite();
		// A pickup prefab holding the 3 s speed-up, the only item the generator can place.
		PowerupItem item = Host.Prefab("Turbo", g => { g.AddComponent<BoxCollider>(); Set(g.AddComponent<PowerupItem>(), "_powerup", turbo); }).GetComponent<PowerupItem>();
		GameObject gen = Off("PowerupGenerator");
		var generator = gen.AddComponent<PowerupGenerator>();
		Set(generator, "_powerupPrefabs", new List<PowerupItem> { item });
		// Minimum and maximum are both 50, so items are placed at a fixed spacing.
		Set(generator, "_distanceBetweenPowerups", new MinMaxFloat { Min = 50, Max = 50 });
		gen.SetActive(true);
		var timers = Make<PowerupTimerList>();
		// Timer icon prefab with an end sound and the three images it fills from the powerup.
		timers.IconPrefab = Host.Prefab("Timer", g =>
		{
			g.AddComponent<AudioSource>().clip = AudioClip.Create("End", 1000, 1, 1000, false);
			var icon = g.AddComponent<PowerupTimerIcon>();
			foreach (string image in new[] { "_icon", "_transparentIcon", "_santaHat" }) Set(icon, image, Child(g, image).AddComponent<Image>());
		}).GetComponent<PowerupTimerIcon>();
		Host.Step();
		Game.FireStartGame();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PowerupItem>() != null, 3f));
		PowerupItem spawned = Object.FindObjectOfType<PowerupItem>();
		// Items appear in a lane at x ±1.42, between 55 and 65 units ahead of the car.
		Assert.Equal(1.42f, Mathf.Abs(spawned.transform.position.x), 3);
		Assert.InRange(spawned.transform.position.z - main.CurrentPosition.z, 55f, 65f);
		// The pickup raises MaxSpeed from 20 to 30 at once, and the item is gone a step later.
		Host.Send(spawned, "OnTriggerEnter", BodyOf(main));
		Assert.Equal(30f, main.MoveComponent.MaxSpeed);
		Host.Step();
		Assert.True(spawned == null);
		PowerupTimerIcon timer = timers.GetComponentInChildren<PowerupTimerIcon>();
		Assert.Same(turbo.TimerIcon, Get<Image>(timer, "_icon").sprite);
		// Over the 3 s powerup there is no blinking at about 1 s; by about 2.2 s it blinks and the
		// timer's sound plays; at about 3.2 s it has ended, the speed is back to 20 and the icon
		// is destroyed.
		Host.Run(1f);
		Assert.False(Powerups.ShouldBlink);
		Host.Run(1.2f);
		Assert.True(Powerups.ShouldBlink);
		Assert.True(timer.GetComponent<AudioSource>().isPlaying);
		Host.Run(1f);
		Assert.False(Powerups.IsPowerupActive(turbo));
		Assert.Equal(20f, main.MoveComponent.MaxSpeed);
		Assert.True(timer == null);
		NoErrors();
	}

	[Fact]
	public void Powerup_PickedAgainRestartsTimerWithoutRepeatingEffects()
	{
		HealthManager health = Make<HealthManager>();
		Powerup heart = Power(2, typeof(PEHealth));
		Listen();
		Game.FireStartGame();
		// Activated at 0 and again at 1.5 s: the second pick restarts the 2 s timer, so the
		// powerup lasts until 3.5 s instead of 2.
		Powerups.ActivatePowerup(heart);
		Host.Run(1.5f);
		Powerups.ActivatePowerup(heart);
		// The health effect and the activation event each happen only once.
		Assert.Equal(1, health.Health);
		Assert.Single(_activated);
		Host.Run(1.5f);
		Assert.True(Powerups.IsPowerupActive(heart));
		Host.Run(0.6f);
		Assert.False(Powerups.IsPowerupActive(heart));
		Assert.Single(_ended);
	}

	[Fact]
	public void Powerup_ConflictsAndConflictGroupsEnd()
	{
		Powerup x2 = Power(-1, typeof(PECoinsX2)), x3 = Power(-1, typeof(PECoinsX3)), x5 = Power(-1, typeof(PECoinsX5));
		var coins = ScriptableObject.CreateInstance<PowerupGroup>();
		coins.Powerups = new List<Powerup> { x2, x3, x5 };
		// x2 conflicts with x3 directly, and x5 with the whole group holding all three coin
		// powerups.
		x2.ConflictWith.Add(x3);
		x5.ConflictWithGroup.Add(coins);
		Powerups.ActivatePowerup(x3);
		Powerups.ActivatePowerup(x2);
		Assert.False(Active<PECoinsX3>());
		Assert.True(Active<PECoinsX2>());
		Powerups.ActivatePowerup(x5);
		Assert.False(Active<PECoinsX2>());
		Assert.True(Active<PECoinsX5>());
		Powerup ghost = Power(-1, typeof(PEVisualGhost)), idle = Power(-1, typeof(PEVisualGhost));
		// x3 conflicts with idle, which was never activated; ghost shares PEVisualGhost with idle
		// but is a different powerup, so it stays active.
		x3.ConflictWith.Add(idle);
		Powerups.ActivatePowerup(ghost);
		Powerups.ActivatePowerup(x3);
		Assert.True(Active<PEVisualGhost>());
	}

	[Fact]
	public void Powerup_SharedEffectLastsUntilBothEnd()
	{
		int ended = 0;
		Powerups.GetPowerupEffect<PEVisualGhost>().Ended += () => ended++;
		Game.FireStartGame();
		// Two powerups share one effect instance: it stays active until the longer, 2 s one ends,
		// and Ended fires once.
		Powerups.ActivatePowerup(Power(1, typeof(PEVisualGhost)));
		Powerups.ActivatePowerup(Power(2, typeof(PEVisualGhost)));
		Host.Run(1.5f);
		Assert.True(Active<PEVisualGhost>());
		Host.Run(0.6f);
		Assert.False(Active<PEVisualGhost>());
		Assert.Equal(1, ended);
	}

	[Fact]
	public void Powerup_ZeroLengthActsAtOnce_NegativeNeverExpires()
	{
		HealthManager health = Make<HealthManager>();
		Game.FireStartGame();
		Powerup once = Power(0, typeof(PEHealth)), forever = Power(-1, typeof(PEMainCarMovesOverPit));
		// Zero length applies the effect (health 1) and ends at once; a length of -1 is still
		// active after 30 s.
		Powerups.ActivatePowerup(once);
		Assert.Equal(1, health.Health);
		Assert.False(Powerups.IsPowerupActive(once));
		Assert.False(Active<PEHealth>());
		Powerups.ActivatePowerup(forever);
		Host.Run(30f);
		Assert.True(Active<PEMainCarMovesOverPit>());
	}

	[Fact]
	public void Powerup_EndOnCrashEnds_InsurancePaysAtItsEnd()
	{
		MainCar main = SpawnMainCar();
		Make<HealthManager>();
		GameObject reward = Off("VideoReward");
		reward.AddComponent<VideoRewardAnimation>().CoinsText = Child(reward, "Text").AddComponent<Text>();
		reward.SetActive(true);
		Host.AddResource("Effects/InsuranceCoinShower", Host.Prefab("Shower", null));
		Powerup insurance = Power(-1, typeof(PEInsuranceAfterCrash)), turbo = Power(-1, typeof(PEMainCarSpeedUp));
		// Only the insurance ends on a crash; turbo keeps running.
		insurance.EndOnCrash = true;
		Host.Step();
		Game.FireStartGame();
		Powerups.ActivatePowerup(turbo);
		Host.Run(0.6f);
		Powerups.ActivatePowerup(insurance);
		Host.Step();
		// ShouldBlink is true a step after the insurance is activated, and false a step after it
		// has ended.
		Assert.True(Powerups.ShouldBlink);
		// The crash ends the insurance, which pays 100 coins, places the coin shower under the
		// rigid body as its last child and shows +100 in the reward animation.
		main.GetComponent<Car>().Crash(CrashReason.TrainFlatten);
		Assert.False(Powerups.IsPowerupActive(insurance));
		Assert.True(Powerups.IsPowerupActive(turbo));
		Assert.Equal(100, CoinsManager.Instance.Coins);
		Assert.Equal("Shower(Clone)", main.RigidBody.GetChild(main.RigidBody.childCount - 1).name);
		Assert.True(reward.activeSelf);
		Assert.Equal("+100", reward.GetComponent<VideoRewardAnimation>().CoinsText.text);
		Host.Step();
		Assert.False(Powerups.ShouldBlink);
		NoErrors();
	}
}

public class Jobs6to9CrashTests : Jobs6to9Test
{
	static HealthBar Bar()
	{
		GameObject go = Off("HealthBar");
		var bar = go.AddComponent<HealthBar>();
		// Heart icon prefab; the bar keeps one child per heart.
		Set(bar, "_healthIconPrefab", Host.Prefab("Heart", g => Child(g, "Fill")));
		go.SetActive(true);
		return bar;
	}

	static OptCameraFollow CameraRig()
	{
		GameObject go = Off("Camera");
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<AudioSource>();
		var follow = go.AddComponent<OptCameraFollow>();
		// GameOverDistance 1000 keeps the camera from ending the game in these tests, so only
		// crashes do.
		follow.PortraitParameters = new OptCameraFollow.CameraParameters { MaxGap = 10, GameOverDistance = 1000 };
		go.SetActive(true);
		return follow;
	}

	[Fact]
	public void J9_Crash_SpendsHeartRevivesAtCrashDistanceThenGameOver()
	{
		// The bonus heart gives health 1, shown as one icon.
		PlayerPrefs.SetInt("BonusHeart", 1);
		HealthManager health = Make<HealthManager>();
		HealthBar bar = Bar();
		CameraRig();
		MainCar first = SpawnMainCar();
		Powerup ghost = Power(3, typeof(PEMainCarMovesThroughCars));
		Host.AddResource("Powerups/ReviveGhostPowerup", ghost);
		Host.Step();
		Assert.Equal(1, bar.transform.childCount);
		Game.FireStartGame();
		Host.Run(1f);
		// A Car-layer trigger on the body crashes the car; the heart is spent and the game keeps
		// Playing.
		Host.Send(first.RigidBody, "OnTriggerEnter", Other(SRLayers.Car));
		float crashZ = first.LogicBody.position.z;
		Assert.Equal(0, health.Health);
		Assert.Equal(GameState.Playing, Game.State);
		// The revived car replaces the first between 4.9 and 5.1 s after the crash, with both
		// bodies at the crash z; the old car is destroyed a step later.
		Host.Run(4.9f);
		Assert.Same(first, MainCar.Instance);
		Assert.True(Host.RunUntil(() => MainCar.Instance != first, 0.2f));
		MainCar revived = MainCar.Instance;
		Assert.Equal(crashZ, revived.LogicBody.position.z, 3);
		Assert.Equal(crashZ, revived.RigidBody.position.z, 3);
		Host.Step();
		Assert.True(first == null);
		Assert.Equal(0, bar.transform.childCount);
		// The revive powerup from the resource is running: the body is on the GhostMainCar layer,
		// and a car trigger does not crash it.
		Assert.True(Powerups.IsPowerupActive(ghost));
		Assert.Equal((int)SRLayers.GhostMainCar, revived.RigidBody.gameObject.layer);
		Host.Send(revived.RigidBody, "OnTriggerEnter", Other(SRLayers.Car));
		Assert.False(revived.GetComponent<Car>().IsCrashed);
		// After the 3 s ghost ends, the body is back on the MainCar layer, and the next crash,
		// with no health left, ends the game once.
		Host.Run(3.1f);
		Assert.Equal((int)SRLayers.MainCar, revived.RigidBody.gameObject.layer);
		Host.Send(revived.RigidBody, "OnTriggerEnter", Other(SRLayers.Car));
		Assert.Equal(GameState.GameOver, Game.State);
		Assert.Equal(1, Game.GameOverCount);
		NoErrors();
	}

	[Fact]
	public void Crash_WithoutHealth_ReachesEveryHandlerOnceAndEndsGame()
	{
		var broken = new Mesh();
		MainCar main = SpawnMainCar();
		Set(main.GetComponentInChildren<ChangeModelOnCrash>(), "_brokenMesh", broken);
		Make<HealthManager>();
		CameraRig();
		int crashes = 0;
		Game.Crashed += () => crashes++;
		Game.FireStartGame();
		Host.Run(0.1f);
		// Yawing the logic body by -1° in one fixed step gives an angular velocity about y of
		// -Deg2Rad / fixedDeltaTime after the crash.
		main.LogicBody.rotation = Quaternion.Euler(0, -1, 0);
		Host.Step(Time.fixedDeltaTime);
		// Crash is called twice, yet Crashed and game over each happen once.
		main.GetComponent<Car>().Crash(CrashReason.CarAccident);
		main.GetComponent<Car>().Crash(CrashReason.CarAccident);
		var logic = main.RigidBody.GetComponent<CarLogicBody>();
		// The linear velocity is the logic body's last displacement divided by fixedDeltaTime.
		Assert.Equal((logic.CurrentPosition - logic.PrevPosition).z / Time.fixedDeltaTime, main.RigidBody.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.True(main.RigidBody.GetComponent<Rigidbody>().velocity.z > 5);
		Assert.Equal(-Mathf.Deg2Rad / Time.fixedDeltaTime, main.RigidBody.GetComponent<Rigidbody>().angularVelocity.y, 2);
		// The crashed body moves to the DynamicCar layer, its logic body component is disabled,
		// the broken mesh is shown and the logic object is deactivated.
		Assert.Equal((int)SRLayers.DynamicCar, main.RigidBody.gameObject.layer);
		Assert.Equal(1, crashes);
		Assert.Equal(1, Game.GameOverCount);
		Assert.False(logic.enabled);
		Assert.Same(broken, main.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.False(main.LogicBody.gameObject.activeSelf);
		NoErrors();
	}

	[Theory]
	[InlineData("Pit")]
	[InlineData("TrainFlatten")]
	[InlineData("Clamp Angle")]
	public void Hazard_EndsGameWithItsReason(string reason)
	{
		MainCar main = SpawnMainCar();
		Make<HealthManager>();
		CameraRig();
		string said = null;
		Game.GameOver += r => said = r;
		Host.Step();
		GameObject body = main.RigidBody.gameObject;
		// Each hazard first gets a case that must not end the game, then one that must.
		if (reason == "Pit")
		{
			GameObject sensor = main.GetComponentInChildren<PitSensor>().gameObject;
			// The pit sensor ignores Car-layer colliders and ends the game on the Pit layer.
			Host.Send(sensor, "OnTriggerStay", Other(SRLayers.Car));
			Assert.Null(said);
			Host.Send(sensor, "OnTriggerStay", Other(SRLayers.Pit));
		}
		else if (reason == "TrainFlatten")
		{
			GameObject train = Make<TrainSplattenGameOver>().gameObject;
			// The train ignores a body on the GhostMainCar layer.
			body.layer = (int)SRLayers.GhostMainCar;
			Host.Send(train, "OnTriggerEnter", BodyOf(main));
			Assert.Null(said);
			body.layer = (int)SRLayers.MainCar;
			Host.Send(train, "OnTriggerEnter", BodyOf(main));
		}
		else
		{
			GameObject car = Off("PhysicsCar");
			car.tag = "Player";
			car.AddComponent<XmlBehaviorTree>();
			car.AddComponent<ClampAngle>();
			car.SetActive(true);
			// With clamping allowed, a 30° roll passes and a 90° roll ends the game.
			car.GetComponent<Blackboard>().SetValue("CanClampAngle", true);
			car.transform.eulerAngles = new Vector3(0, 0, 30);
			Host.Run(0.05f);
			Assert.Null(said);
			car.transform.eulerAngles = new Vector3(0, 0, 90);
			Host.Run(0.05f);
		}
		Assert.Equal(reason, said);
		NoErrors();
	}

	[Fact]
	public void BonusHeart_AddsOneHealthOnce()
	{
		PlayerPrefs.SetInt("BonusHeart", 1);
		// Creating a HealthManager consumes the flag: the first one gets 1 health, the next gets
		// 0.
		Assert.Equal(1, Make<HealthManager>().Health);
		Assert.Equal(0, PlayerPrefs.GetInt("BonusHeart"));
		Assert.Equal(0, Make<HealthManager>().Health);
	}
}

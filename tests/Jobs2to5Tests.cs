/*
 * Checks the menu intro and music fading, distance and record keeping, touch driving with the
 * following camera, and road sector generation. Each test builds a small scene in code and steps
 * the game host frame by frame. The abstract base supplies the builders the test classes share: a
 * music object, a title screen, a whole run scene with the main car and camera, a one-frame touch,
 * and a component built inactive so its fields are in place before Awake. A test sets PlayerPrefs
 * or objects, steps or runs time, then asserts on state; most end by checking that no errors were
 * logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public abstract class Jobs2to5Test : GameTest
{
	/// <summary>
	/// Music object whose fade takes one second toward a volume of 0.8; the tests compare the
	/// AudioSource volume against these two values.
	/// </summary>
	protected static MusicManager Music(AudioMixer mixer = null)
	{
		var music = Make<AudioSource>("Music").gameObject.AddComponent<MusicManager>();
		music.MainMixer = mixer;
		music.FadeTime = 1;
		music.Volume = 0.8f;
		return music;
	}

	/// <summary>
	/// Title screen with its serialized fields wired by name; the background image passed in is the
	/// one the intro shows and fades.
	/// </summary>
	protected static TitleAppear Title(Image background)
	{
		var title = Make<TitleAppear>();
		Set(title, "Title", new GameObject("Title"));
		Set(title, "AppearBackground", background);
		Set(title, "EveryplayRecordBtn", new GameObject("Rec"));
		Set(title, "EveryplayStopRecordBtn", new GameObject("Stop"));
		return title;
	}

	// The run's scene: managers, the followed camera and the main car (root, logic body, rigid body).
	protected static MainCar Run()
	{
		// The DistanceManager prefab is registered as a resource under this path, carrying an
		// AudioSource next to the manager; the tests reach it afterwards through
		// DistanceManager.Instance.
		Host.AddResource("Managers/DistanceManager", Host.Prefab("DistanceManager", go => { go.AddComponent<AudioSource>(); go.AddComponent<DistanceManager>(); }));
		Make<HealthManager>();
		Make<Leaderboards>();
		GameObject prefab = Host.Prefab("MainCar", go =>
		{
			go.AddComponent<Car>();
			var logic = new GameObject("Logic", typeof(CarMove), typeof(CarStop), typeof(CarInput), typeof(CarSteer), typeof(Blackboard), typeof(MoveWhenStop));
			logic.transform.SetParent(go.transform, false);
			// The logic body starts at x 1.5, and the drive tests steer it to -1.5, so this is the
			// starting lane.
			logic.transform.position = new Vector3(1.5f, 0, 0);
			// CarStop and MoveWhenStop both take their input from the same CarInput, so one touch
			// drives both braking and creeping.
			Set(logic.GetComponent<CarStop>(), "StopTrigger", logic.GetComponent<CarInput>());
			Set(logic.GetComponent<MoveWhenStop>(), "_move", logic.GetComponent<CarMove>());
			Set(logic.GetComponent<MoveWhenStop>(), "_input", logic.GetComponent<CarInput>());
			var body = new GameObject("Body", typeof(CarLogicBody));
			body.transform.SetParent(go.transform, false);
			// The body follows the logic transform; MainCar keeps both so the tests can read
			// LogicBody and RigidBody separately.
			Set(body.GetComponent<CarLogicBody>(), "_carLogic", logic.transform);
			var car = go.AddComponent<MainCar>();
			Set(car, "_rigidbody", body.transform);
			Set(car, "_logicbody", logic.transform);
		});
		Camera camera = Make<Camera>("Camera");
		// Tagged MainCamera so that Camera.main finds it, as the drive test does.
		camera.tag = "MainCamera";
		camera.orthographic = true;
		camera.gameObject.AddComponent<AudioSource>();
		var follow = camera.gameObject.AddComponent<OptCameraFollow>();
		follow.HurryUpCameraSpeed = 2;
		// The offset z of -10 is why the drive tests compare the car against camera z plus 10;
		// MaxGap 4 and GameOverDistance 6 are the bounds those tests assert.
		follow.PortraitParameters = new OptCameraFollow.CameraParameters { Offset = new Vector3(0, 20, -10), Rotation = new Vector3(60, 0, 0), OrthographicSize = 8, MaxGap = 4, GameOverDistance = 6 };
		// Instantiating the prefab gives a car whose fields were all set on the template.
		return Object.Instantiate(prefab).GetComponent<MainCar>();
	}

	/// <summary>
	/// Moves the pointer and sets the left button, then steps one frame so input handlers see the
	/// new state; two calls with different x make a drag of that many pixels.
	/// </summary>
	protected static void Touch(float x, float y, bool down = true)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, down);
		Host.Step();
	}

	// Builds inactive, sets the serialized fields, then activates: Awake sees them as in a loaded scene.
	protected static T Built<T>(System.Action<T> set = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		// Components deriving from the game's Action class get an XmlBehaviorTree on the same
		// object, added before the component itself.
		if (typeof(Action).IsAssignableFrom(typeof(T))) go.AddComponent<XmlBehaviorTree>();
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		go.SetActive(true);
		return c;
	}
}

public class Jobs2to5MenuTests : Jobs2to5Test
{
	[Fact]
	public void J2_MainMenuIntro_PlaysOnceAndUnmutesMusic()
	{
		// The launch flag set to 1 requests the intro; the title consumes it and resets it to 0 on
		// its first frame.
		PlayerPrefs.SetInt("ShowStartAnimation", 1);
		var mixer = new AudioMixer();
		MusicManager music = Music(mixer);
		AudioSource source = music.GetComponent<AudioSource>();
		Image background = Make<Image>("Background");
		background.gameObject.SetActive(false);
		int intros = 0;
		Title(background).OnStartAnimation.AddListener(() => intros++);
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("ShowStartAnimation"));
		Assert.Equal(1, intros);
		Assert.True(background.gameObject.activeSelf);
		// At 4.4 s the background has faded out fully while the music is still muted at volume 0;
		// by 4.7 s the music unmutes and the background is hidden.
		Host.Run(4.4f);
		Assert.Equal(0f, background.color.a, 3);
		Assert.True(music.Mute);
		Assert.Equal(0f, source.volume);
		Host.Run(0.3f);
		Assert.False(music.Mute);
		Assert.False(background.gameObject.activeSelf);
		// With FadeTime 1, the fade after unmuting reaches the target volume 0.8 within a further
		// 1.1 s.
		Host.Run(1.1f);
		Assert.Equal(0.8f, source.volume, 3);
		// AdMute drives the mixer's MainVolume parameter: -80 dB while set, 0 dB when cleared.
		music.AdMute = true;
		Assert.True(mixer.GetFloat("MainVolume", out float volume) && volume == -80f);
		music.AdMute = false;
		Assert.True(mixer.GetFloat("MainVolume", out volume) && volume == 0f);
		NoErrors();
	}

	[Fact]
	public void TitleAppear_WithoutLaunchRequest_SkipsIntro()
	{
		MusicManager music = Music();
		Image background = Make<Image>("Background");
		int intros = 0;
		Title(background).OnStartAnimation.AddListener(() => intros++);
		// Without the launch flag no intro fires and the music is not muted; the background,
		// active after Make, is switched off.
		Host.Run(0.15f);
		Assert.Equal(0, intros);
		Assert.False(music.Mute);
		Assert.False(background.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void MusicManager_FadesOnlyWhenShouldPlayChanges()
	{
		MusicManager music = Music();
		AudioSource source = music.GetComponent<AudioSource>();
		// Unmuting from the start fades in to 0.8 within 1.1 s.
		music.Mute = false;
		Host.Run(1.1f);
		Assert.Equal(0.8f, source.volume, 3);
		// Setting the same Mute and MusicEnabled values again changes nothing: one step later the
		// volume is still 0.8, so no new fade started.
		music.Mute = false;
		music.MusicEnabled = true;
		Host.Step();
		Assert.Equal(0.8f, source.volume, 3);
		// Disabling music stores 0 in PlayerPrefs at once and starts a fade out; halfway through
		// the one-second fade the volume is near 0.8 × 0.5 = 0.4, hence the range of 0.3 to 0.5.
		music.MusicEnabled = false;
		Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
		Host.Run(0.5f);
		Assert.InRange(source.volume, 0.3f, 0.5f);
		// A MuteMusic on a fresh object mutes the shared music object; 0.6 s later the fade has
		// ended at 0.
		new GameObject("Button").AddComponent<MuteMusic>().Mute();
		Host.Run(0.6f);
		Assert.Equal(0f, source.volume);
		Assert.True(music.Mute);
		NoErrors();
	}
}

public class Jobs2to5RunTests : Jobs2to5Test
{
	/// <summary>
	/// Five digit cells, each 20 by 40 with a Text child; the counter moves these Text rects inside
	/// their cells.
	/// </summary>
	static Text[] Digits(Transform parent)
	{
		var digits = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			var cell = new GameObject("Cell", typeof(RectTransform));
			cell.transform.SetParent(parent, false);
			((RectTransform)cell.transform).sizeDelta = new Vector2(20, 40);
			digits[i] = new GameObject("Digit", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
			digits[i].transform.SetParent(cell.transform, false);
		}
		return digits;
	}

	[Fact]
	public void J3_RunDistanceAndRecord_MeasuresAndSavesNewRecord()
	{
		// A stored best of 0.5 km, which the run can pass to set a new record.
		PlayerPrefs.SetFloat("BestScores", 0.5f);
		MainCar car = Run();
		Text top = Make<Text>("TopKm");
		var ui = new GameObject("KmUI", typeof(RectTransform)) { tag = "KmUI" };
		// The counter hangs under an object tagged KmUI.
		Counter counter = Make<Counter>("Counter", ui.transform);
		counter.Numbers = Digits(counter.transform);
		counter.NextNumbers = Digits(counter.transform);
		var line = Make<BestScoreOnRoad>();
		Text label = Make<Text>("Label");
		var particles = new GameObject("Particles");
		label.gameObject.SetActive(false);
		particles.SetActive(false);
		Set(line, "TextLabel", label);
		Set(line, "Particles", particles);
		int passed = 0;
		DistanceManager.Instance.PassedThroughBestScoreLine += () => passed++;
		// Built so their fields are set before Awake.
		var km = Built<UpdateKmText>();
		var record = Built<UpdateBestScore>();
		record.UiText = Make<Text>("Record");
		Host.Run(0.5f);
		float start = car.CurrentPosition.z;
		Button play = Make<Button>("StartButton");
		play.onClick.AddListener(Make<StartGame>().Play);
		// Clicking the start button calls StartGame.Play, which must switch the game state to
		// Playing.
		play.OnPointerClick(new PointerEventData(EventSystem.current));
		Assert.Equal(GameState.Playing, GameStateEvents.Instance.State);
		// The record line sits 0.5 / 0.013 ≈ 38.46 units ahead of the start position, the same
		// 0.013 factor by which distance is derived from travelled z.
		Assert.Equal(0.5f / 0.013f + start, line.transform.position.z, 2);
		Assert.True(label.gameObject.activeSelf);
		Assert.Equal("Last Record: 0.5 KM", label.text);
		// Called before any frame of the run has passed, UpdateKmText returns Fail.
		Assert.Equal(ActionResult.Fail, km.Process());
		// 300 frames with UpdateKmText processed in each, long enough for the distance to pass 1
		// km and the record line.
		for (int i = 0; i < 300; i++)
		{
			Host.Step();
			km.Process();
		}
		float distance = DistanceManager.Instance.CurrentDistance;
		// Distance is travelled z times 0.013: 80 units travelled give 1.04 km.
		Assert.Equal((car.CurrentPosition.z - start) * 0.013f, distance, 4);
		Assert.True(distance > 1f);
		Assert.Equal(1, passed);
		Assert.True(particles.activeSelf);
		Assert.Equal(0.5f, top.color.a, 3);
		// The last digit shows whole kilometres mod 10, and its y offset is 40 times the
		// fractional part plus 5: at 1.25 km it shows 1 at y 15.
		Assert.Equal(((int)distance % 10).ToString(), counter.Numbers[4].text);
		Assert.Equal(40 * (distance % 1) + 5, counter.Numbers[4].rectTransform.anchoredPosition.y, 2);
		// Game over after a longer run stores the distance as the new best, reports it to the
		// leaderboard in tenths and writes the New Record text to the top label.
		GameStateEvents.Instance.FireGameOver("Test");
		Assert.Equal(distance, PlayerPrefs.GetFloat("BestScores"));
		Assert.Equal((int)(distance * 10), Social.Scores[AndroidIDs.leaderboard_best_score]);
		Assert.Equal("New Record " + distance.ToString("F1"), top.text);
		record.Process();
		Assert.Equal(string.Format("Record: {0:####0.0}", distance), record.UiText.text);
		// ShowBestResult activates the inactive object tagged Record and returns Success.
		var shown = new GameObject("RecordText") { tag = "Record" };
		shown.SetActive(false);
		Assert.Equal(ActionResult.Success, Built<ShowBestResult>().Process());
		Assert.True(shown.activeSelf);
		NoErrors();
	}

	[Fact]
	public void BestDistance_OnlyRises_StoredAndReportedInTenths()
	{
		Make<Leaderboards>();
		Host.AddResource("Managers/DistanceManager", Host.Prefab("DistanceManager", go => go.AddComponent<DistanceManager>()));
		DistanceManager distances = DistanceManager.Instance;
		// 12.34 km is reported as 123 tenths, truncated.
		distances.BestDistance = 12.34f;
		Assert.Equal(123, Social.Scores[AndroidIDs.leaderboard_best_score]);
		Social.Scores.Clear();
		// A lower value is ignored: the best, PlayerPrefs and the leaderboard stay as they were.
		distances.BestDistance = 5f;
		Assert.Equal(12.34f, distances.BestDistance);
		Assert.Equal(12.34f, PlayerPrefs.GetFloat("BestScores"));
		Assert.Empty(Social.Scores);
	}

	[Fact]
	public void NoStoredRecord_NoRecordLine()
	{
		// With no BestScores stored, no record line appears and the pass event never fires, even
		// after more than 0.2 km.
		Run();
		var line = Make<BestScoreOnRoad>();
		Text label = Make<Text>("Label");
		label.gameObject.SetActive(false);
		Set(line, "TextLabel", label);
		int passed = 0;
		DistanceManager.Instance.PassedThroughBestScoreLine += () => passed++;
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		Host.Run(2f);
		Assert.True(DistanceManager.Instance.CurrentDistance > 0.2f);
		Assert.Equal(0, passed);
		Assert.False(label.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ShorterRun_KeepsRecord()
	{
		// A stored best of 100 km cannot be beaten in one second, so the store, the leaderboard
		// and the top label stay unchanged.
		PlayerPrefs.SetFloat("BestScores", 100f);
		Run();
		Text top = Make<Text>("TopKm");
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		Host.Run(1f);
		GameStateEvents.Instance.FireGameOver("Test");
		Assert.Equal(100f, PlayerPrefs.GetFloat("BestScores"));
		Assert.False(DistanceManager.Instance.IsBestDistance);
		Assert.Empty(Social.Scores);
		Assert.Equal("", top.text);
		NoErrors();
	}
}

public class Jobs2to5DriveTests : Jobs2to5Test
{
	[Fact]
	public void J4_Drive_SteerBrakeCreepRestartAndCameraGameOver()
	{
		MainCar car = Run();
		Transform logic = car.LogicBody, camera = Camera.main.transform;
		CarMove move = car.MoveComponent;
		string reason = null;
		GameStateEvents.Instance.GameOver += r => reason = r;
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		// Two seconds of driving from the start, so the car is at full speed before it steers.
		Host.Run(2f);
		// A 300-pixel drag to the left changes lane; half a second later the logic body has moved
		// from x 1.5 to -1.5.
		Touch(360, 400);
		Touch(60, 400);
		Assert.True(logic.GetComponent<CarSteer>().IsSteering);
		Host.Run(0.5f);
		Assert.Equal(-1.5f, logic.position.x, 3);
		Touch(60, 400, false);
		// Speed 20 is full speed; the car stays between 0 and MaxGap 4 ahead of the camera's point
		// at camera z plus 10.
		Assert.Equal(20f, move.Speed);
		Assert.InRange(logic.position.z - (camera.position.z + 10), 0f, 4f);
		// Holding still for a second brakes the car to a stop.
		Touch(360, 400);
		Host.Run(1f);
		Assert.Equal(0f, move.Speed);
		float z = logic.position.z;
		// Dragging upward by 50 pixels four times while stopped creeps the car 0.6 to 1.34 units
		// forward without releasing the brake.
		for (int y = 450; y <= 600; y += 50) Touch(360, y);
		Assert.InRange(logic.position.z - z, 0.6f, 1.34f);
		// On release the speed starts at about 8 and reaches 20 within 3 s.
		Touch(360, 600, false);
		Host.Step();
		Assert.InRange(move.Speed, 8f, 8.2f);
		Host.Run(3f);
		Assert.Equal(20f, move.Speed);
		Assert.Null(reason);
		// Holding again stops the car while the camera keeps going; once the car is more than
		// GameOverDistance 6 behind the camera point, the game ends with reason Camera and the
		// logic body is deactivated.
		Touch(360, 400);
		Assert.True(Host.RunUntil(() => reason != null, 6f));
		Assert.Equal("Camera", reason);
		Assert.True(logic.position.z - (camera.position.z + 10) < -6f);
		Assert.False(logic.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CarInput_SmallDragDoesNotSteer_OneSteerPerTouch()
	{
		MainCar car = Run();
		CarSteer steer = car.LogicBody.GetComponent<CarSteer>();
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		// A 160-pixel drag is too small, so the car stays on side 1.
		Touch(360, 400);
		Touch(200, 400);
		Host.Run(0.5f);
		Touch(200, 400, false);
		Assert.Equal(1, steer.CurrentSide);
		// One touch dragged left, then right past its start: only the first steer counts, leaving
		// side -1 at x -1.5.
		Touch(360, 400);
		Touch(60, 400);
		Host.Run(0.5f);
		Touch(700, 400);
		Host.Run(0.5f);
		Assert.Equal(-1, steer.CurrentSide);
		Assert.Equal(-1.5f, car.LogicBody.position.x, 3);
		NoErrors();
	}

	[Fact]
	public void CarInput_TapShorterThanTenthDoesNotBrake()
	{
		MainCar car = Run();
		CarInput input = car.LogicBody.GetComponent<CarInput>();
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		// A hold of 4/60 ≈ 0.067 s is below 0.1 s, and its release leaves ShouldStop false; a hold
		// of 7/60 ≈ 0.117 s sets it, and CarStop is decelerating on the next frame.
		Touch(360, 400);
		Host.Run(4 / 60f);
		Assert.False(input.ShouldStop);
		Touch(360, 400, false);
		Host.Step();
		Assert.False(input.ShouldStop);
		Touch(360, 400);
		Host.Run(7 / 60f);
		Assert.True(input.ShouldStop);
		Host.Step();
		Assert.True(car.LogicBody.GetComponent<CarStop>().IsDecelerating);
		NoErrors();
	}
}

public class Jobs2to5RoadTests : Jobs2to5Test
{
	// Sectors 20 long whose main-car road climbs straight from 0 to 2; plain ones first, then obstacle ones.
	static OptLevelGenerator Level(int plain, params int[] obstacleDifficulty)
	{
		// Both control points have tangents a third of the span along the same line, so the spline
		// is a straight climb of 2 over 20, a slope of 0.1.
		var ramp = Built<CurvedPath>(p => Set(p, "_points", new[]
		{
			new SplinePoint { RightPoint = new Vector3(0, 2 / 3f, 20 / 3f) },
			new SplinePoint { MainPoint = new Vector3(0, 2, 20), LeftPoint = new Vector3(0, -2 / 3f, -20 / 3f) },
		}));
		// StartChance 1 and a single group size of 3, so coins come in threes.
		var coins = Built<GenerateCoins>(g =>
		{
			g.StartChance = 1;
			g.CoinPrefab = Host.Prefab("Coin", c => c.tag = "Coin");
			g.NumbersOfCoins = new List<int> { 3 };
		});
		return Built<OptLevelGenerator>(level =>
		{
			// These bound the road around the car; the test below checks that active sectors stay
			// beyond car z - 50 and reach car z + 60.
			level.RemoveDistance = -30;
			level.AddDistance = 60;
			Set(level, "CoinsGenerator", coins);
			for (int i = 0; i < plain + obstacleDifficulty.Length; i++)
			{
				var sector = Make<OptRoadSector>("Sector" + i, level.transform);
				Set(sector, "_noObstacles", i < plain);
				Set(sector, "_minDifficulty", i < plain ? 0 : obstacleDifficulty[i - plain]);
				Set(sector, "_mainCarElevationPath", ramp);
				// Templates are left inactive, so GetComponentsInChildren in the tests counts only
				// active sectors.
				sector.gameObject.SetActive(false);
			}
		});
	}

	static List<(OptRoadSector sector, int loaded)> Record(OptLevelGenerator level)
	{
		var made = new List<(OptRoadSector, int)>();
		// Each SectorGenerated event records the newest spawned sector, read from the private
		// list, together with the LoadedSectors count at that moment.
		level.SectorGenerated += () => made.Add((Get<List<OptRoadSector>>(level, "_spawnedSectors").Last(), level.LoadedSectors));
		return made;
	}

	[Fact]
	public void J5_Road_SectorsAheadRecycledAlternatingWithCoinsAndElevation()
	{
		MainCar car = Run();
		OptLevelGenerator level = Level(8, 0, 0, 0, 0, 0);
		var made = Record(level);
		Host.Step();
		// Before the game starts only obstacle-free sectors are placed, and no coins are spawned.
		Assert.True(made.All(m => m.sector.NoObstacles));
		Assert.True(made.Last().sector.transform.position.z + 10 >= car.CurrentPosition.z + 60);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
		int before = made.Count;
		GameStateEvents.Instance.FireStartGame();
		Host.Run(12f);
		Assert.True(made.Count > 14);
		// After the start, obstacle and plain sectors alternate with an obstacle sector first: the
		// first new sector has NoObstacles false, the second true, and so on.
		for (int i = before; i < made.Count; i++) Assert.Equal((i - before) % 2 == 1, made[i].sector.NoObstacles);
		OptRoadSector[] active = level.GetComponentsInChildren<OptRoadSector>();
		Assert.InRange(active.Length, 4, 7);
		Assert.All(active, s => Assert.True(s.transform.position.z > car.CurrentPosition.z - 50));
		Assert.Equal(0, GameObject.FindGameObjectsWithTag("Coin").Length % 3);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Coin"));
		// The probe stands 5 units into the sector 20 ahead of the car, with wheels one unit ahead
		// of it and one unit behind.
		float z = level.SectorAtPosition(car.CurrentPosition.z + 20).transform.position.z + 5;
		var probe = Built<CarElevation>(e =>
		{
			e.transform.position = new Vector3(0, 0, z);
			Set(e, "_useMainCarRoad", true);
			foreach (string wheel in new[] { "Front", "Rear" })
			{
				var t = new GameObject(wheel).transform;
				t.SetParent(e.transform, false);
				t.localPosition = wheel == "Front" ? Vector3.forward : Vector3.back;
				Set(e, "_" + wheel.ToLower() + "WheelPosition", t);
			}
		});
		Host.Step();
		Assert.Equal(1.5f, probe.transform.position.y, 2);
		// Wheels 2 apart on a slope of 0.1 differ in height by 0.2, a pitch of atan2(0.2, 2) ≈
		// 5.71°, which eulerAngles reports as 360 - 5.71 ≈ 354.29.
		Assert.Equal(360 - Mathf.Atan2(0.2f, 2) * Mathf.Rad2Deg, probe.transform.eulerAngles.x, 1);
		// 500 units on there is no sector, and the probe drops to height 0.
		probe.transform.position = new Vector3(0, 1, z + 500);
		Host.Step();
		Assert.Equal(0f, probe.transform.position.y);
		NoErrors();
	}

	[Fact]
	public void LevelGenerator_HardSectorWaitsForMinDifficulty()
	{
		Run();
		// One obstacle sector needs difficulty 6; each time it was spawned, more than 6 sectors
		// had already been loaded.
		OptLevelGenerator level = Level(8, 0, 0, 0, 0, 6);
		var made = Record(level);
		Host.Step();
		GameStateEvents.Instance.FireStartGame();
		Host.Run(20f);
		var hard = made.Where(m => m.sector.MinDifficulty == 6).ToList();
		Assert.NotEmpty(hard);
		Assert.All(hard, m => Assert.True(m.loaded > 6));
		NoErrors();
	}
}

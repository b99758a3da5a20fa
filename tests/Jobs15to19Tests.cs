/*
 * Each xUnit test here builds a small scene through GameTest's Host, wires components by assigning
 * fields, and advances frames or seconds. It then asserts on observable effects: Time.timeScale,
 * which objects are active, mixer values, recorded analytics events, scores and coin totals. Most
 * tests end with NoErrors. Shared helpers create behaviour-tree objects, tutorial pages, car
 * prefabs and labelled sliders so that each test only states its timings and expected numbers.
 */
using System;
using Analytics;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class Jobs15to19Tests : GameTest
{
	// A scene object holding behaviour-tree actions: every component is there before any Awake.
	static GameObject Scripted(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		// The tree component is added first, ahead of the action types passed in.
		go.AddComponent<XmlBehaviorTree>();
		foreach (Type t in components) go.AddComponent(t);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// The click event is built with a null EventSystem and sent straight to the button, so its
	/// onClick listeners run without any input module in the scene.
	/// </summary>
	static void Click(Button button) { button.OnPointerClick(new PointerEventData(null)); }

	static void DistanceManagerPrefab()
	{
		// J17 and J18 call this before touching DistanceManager, so anything that loads this
		// resource path gets a prefab carrying an AudioSource and a DistanceManager.
		Host.AddResource("Managers/DistanceManager", Host.Prefab("DistanceManager", go => { go.AddComponent<AudioSource>(); go.AddComponent<DistanceManager>(); }));
	}

	[Fact]
	public void J15_Pause_ButtonStopsAndStartsTimeAndPauseUi()
	{
		var ui = new GameObject("PauseUI");
		// The UI starts hidden, so the first click has to be what shows it.
		ui.SetActive(false);
		GameObject game = Scripted("Game", typeof(Pause), typeof(Unpause));
		var pause = game.GetComponent<Pause>();
		pause.PauseUI = ui;
		var button = Make<Button>("PauseButton");
		button.onClick.AddListener(pause.Togle);
		var mixer = new AudioMixer();
		// With the mixer assigned, the SPitch checks can observe the audio side of each pause and
		// resume.
		Set(Make<AudioToggle>(), "Mixer", mixer);
		// This step lets Awake and Start run before the first click.
		Host.Step();
		Click(button);
		Host.Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ui.activeSelf);
		Assert.True(mixer.GetFloat("SPitch", out float pitch) && pitch == 0f);
		Click(button);
		Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ui.activeSelf);
		Assert.True(mixer.GetFloat("SPitch", out pitch) && pitch == 1f);
		// Called as behaviour-tree actions, Pause and Unpause each return Success and set
		// timeScale to 0 and then back to 1.
		Assert.Equal(ActionResult.Success, pause.Process());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(ActionResult.Success, game.GetComponent<Unpause>().Process());
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void Pause_TogleAfterStopResumesWithoutPauseUi()
	{
		var pause = Scripted("Game", typeof(Pause)).GetComponent<Pause>();
		// Stop runs with no PauseUI assigned. The following Togle is expected to resume to 1
		// because Stop has left the state paused.
		pause.Stop();
		pause.Togle();
		Assert.Equal(1f, Time.timeScale);
		pause.Togle();
		Assert.Equal(0f, Time.timeScale);
	}

	// Pages with a Text and an Image; only the first is shown by the scene.
	static Tutorial Tutorial(params GameObject[] pages)
	{
		var go = new GameObject("Tutorial");
		go.SetActive(false);
		go.AddComponent<AudioSource>().clip = AudioClip.Create("Hide", 44100, 1, 44100, false);
		var tutorial = go.AddComponent<Tutorial>();
		Set(tutorial, "Pages", pages);
		// Pages and interval are assigned while the object is inactive, so they are in place when
		// Awake runs.
		Set(tutorial, "SwitchInterval", 2f);
		go.SetActive(true);
		return tutorial;
	}

	static GameObject Page(float textY, bool active)
	{
		// A RectTransform is needed so the child Text can be placed by anchoredPosition.
		var page = new GameObject("Page", typeof(RectTransform));
		var text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
		text.transform.SetParent(page.transform, false);
		text.rectTransform.anchoredPosition = new Vector2(0, textY);
		new GameObject("Image", typeof(RectTransform)).AddComponent<Image>().transform.SetParent(page.transform, false);
		page.SetActive(active);
		return page;
	}

	[Fact]
	public void J16_Tutorial_PagesCycleWrapAndHide()
	{
		GameObject first = Page(100, true), second = Page(300, false);
		Tutorial tutorial = Tutorial(first, second);
		Host.Run(1);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
		// The total is now 3.9 s, past the 2 s interval, so the second page is shown.
		Host.Run(2.9f);
		Assert.False(first.activeSelf);
		Assert.True(second.activeSelf);
		// The second page was built with its text at y=300, yet after the switch it is expected at
		// y=100 with its image fully opaque.
		Assert.Equal(new Vector2(0, 100), second.GetComponentInChildren<Text>().rectTransform.anchoredPosition);
		Assert.Equal(1f, second.GetComponentInChildren<Image>().color.a);
		// At 5.9 s the pages wrap from the last back to the first.
		Host.Run(2);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
		tutorial.Hide();
		Assert.True(tutorial.GetComponent<AudioSource>().isPlaying);
		Host.Run(5);
		Assert.False(first.activeSelf);
		Assert.False(second.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Tutorial_HideMidSwitchWhilePausedLeavesNoPage()
	{
		GameObject first = Page(100, true), second = Page(300, false);
		Tutorial tutorial = Tutorial(first, second);
		// At 2.3 s the first switch has just begun; the next line then freezes scaled time before
		// Hide is called.
		Host.Run(2.3f);
		Time.timeScale = 0;
		tutorial.Hide();
		// Both pages must end up inactive even though timeScale is zero during the hide.
		Host.Run(3);
		Assert.False(first.activeSelf);
		Assert.False(second.activeSelf);
		NoErrors();
	}

	[Fact]
	public void J17_Analytics_SessionEventsAndGarageTime()
	{
		var init = new GameObject("Analytics");
		init.SetActive(false);
		// The key is set before the object is reactivated, so FlurryInit sees it when it starts
		// and passes it, with LogLevel.All, to the Flurry singleton.
		Set(init.AddComponent<FlurryInit>(), "_androidApiKey", "KEY");
		init.SetActive(true);
		Flurry flurry = MonoSingleton<Flurry>.Instance;
		Assert.Equal("KEY", flurry.AndroidApiKey);
		Assert.Equal(LogLevel.All, flurry.Level);

		var garage = Make<FlurryGarageLifetime>();
		Assert.Contains("GarageSession", flurry.TimedEvents);
		// Disabling the garage object ends its timed GarageSession event, leaving none open.
		garage.gameObject.SetActive(false);
		Assert.Empty(flurry.TimedEvents);

		DistanceManagerPrefab();
		CoinsManager.Instance.Coins = 10;
		GameObject over = Scripted("GameOver", typeof(FlurryLogEvent), typeof(SaveCoins), typeof(SaveBestScore));
		over.GetComponent<Blackboard>().SetValue("Scores", 25);
		over.GetComponent<SaveCoins>().Process();
		over.GetComponent<SaveBestScore>().Process();
		// The coin total is 10 already held plus the 25 Scores from the Blackboard, giving 35. No
		// distance was travelled, so Km is reported as "0".
		Assert.Equal(35, CoinsManager.Instance.Coins);
		Assert.Contains(flurry.Events, e => e.Name == "EarnCoins" && e.Parameters["Coins"] == "25");
		Assert.Contains(flurry.Events, e => e.Name == "SessionDistance" && e.Parameters["Km"] == "0");
		NoErrors();
	}

	[Fact]
	public void J18_Leaderboard_SignsInReportsTenthsAndShows()
	{
		var board = Make<Leaderboards>();
		Make<Leaderboards>();
		Host.Step();
		Assert.Same(board, Leaderboards.Instance);
		// The second Leaderboards object is gone after the step; the first one made stays as
		// Instance.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Leaderboards>());
		Assert.True(Social.localUser.authenticated);
		DistanceManagerPrefab();
		DistanceManager.Instance.BestDistance = 12.34f;
		// The best distance goes in tenths: 12.34 × 10 = 123.4, reported as 123.
		Assert.Equal(123, Social.Scores[AndroidIDs.leaderboard_best_score]);
		board.ShowLeaderboards();
		Assert.Contains("ShowLeaderboardUI", Host.Log);
		NoErrors();
	}

	[Fact]
	public void J19_DebugTools_SROptionsAndCheat()
	{
		Host.Start(null, typeof(Launcher).Assembly);
		Make<AudioSource>("Music").gameObject.AddComponent<MusicManager>().MainMixer = new AudioMixer();
		SROptions options = SROptions.Current;
		options.Coins = 10;
		Make<Cheat>().Add100Coins();
		Assert.Equal(1010, CoinsManager.Instance.Coins);
		int closed = 0;
		AdvertisingManager ads = AdvertisingManager.Instance;
		ads.AdClosed += () => closed++;
		options.ShowLogs = true;
		Assert.True(AdvertisingManager.ShowLogs);
		// The reward is read before ShowAd so the expected coins match the reward in effect for
		// that ad. For example, Coins150 gives 1010 + 150 = 1160.
		int paid = ads.CurrentReward == AdvertisingReward.Coins100 ? 100 : ads.CurrentReward == AdvertisingReward.Coins150 ? 150 : 0;
		options.ShowAd();
		Assert.Equal(1010 + paid, options.Coins);
		Assert.Contains("AdvM: Appodeal.show(Appodeal.REWARDED_VIDEO)", Host.Log);
		options.ForceShowAd();
		options.ShowInterstitial();
		// ShowAd, ForceShowAd and ShowInterstitial each raise AdClosed once, so the count reaches
		// 3.
		Assert.Equal(3, closed);
		NoErrors();
	}

	static Slider Slider(CarSliders sliders, string field, UnityEngine.Events.UnityAction<float> changed)
	{
		var slider = Make<Slider>(field, sliders.transform);
		// A maximum of 100 leaves room for the values 35, 50 and 4 set later.
		slider.maxValue = 100;
		slider.onValueChanged.AddListener(changed);
		Set(sliders, field, slider);
		// The label field name drops "Slider" and appends "Text": "MaxSpeed" becomes
		// "MaxSpeedText", and "StopForceSlider" becomes "StopForceText".
		Set(sliders, field.Replace("Slider", "") + "Text", Make<Text>(field + "Text", sliders.transform));
		return slider;
	}

	static GameObject CarPrefab(string name)
	{
		return Host.Prefab(name, go =>
		{
			go.AddComponent<XmlBehaviorTree>();
			go.AddComponent<Player>();
			go.AddComponent<VelocityLimit>().VelocityClamp = 20;
			go.AddComponent<WheelTorque>();
			go.AddComponent<BrakeWheelTorque>();
			go.AddComponent<StopForce>();
			go.AddComponent<SteerTween>();
			go.AddComponent<CarParametersInit>();
		});
	}

	[Fact]
	public void CarSliders_SavePerCarNameAndCarParametersInitReadsBack()
	{
		GameObject prefab = CarPrefab("Car"), car = (GameObject)UnityEngine.Object.Instantiate(prefab);
		var sliders = Make<CarSliders>();
		Slider max = Slider(sliders, "MaxSpeed", sliders.OnMaxSpeedChange);
		Slider(sliders, "StartSpeed", sliders.OnStartSpeedChange);
		Slider engine = Slider(sliders, "EnginePower", sliders.OnEnginePowerChange);
		Slider(sliders, "BrakePower", sliders.OnBrakePowerChange);
		Slider(sliders, "StopForceSlider", sliders.OnStopForceChange);
		Slider tilt = Slider(sliders, "TiltAnimationSlider", sliders.OnTiltAnimationChange);
		// This step loads the live car's values into the sliders: max speed 20 and tilt 10.
		Host.Step();
		Assert.Equal(20f, max.value);
		Assert.Equal(10f, tilt.value);
		// Each assignment fires onValueChanged, which pushes the value into the running car and
		// its label.
		max.value = 35;
		engine.value = 50;
		tilt.value = 4;
		Assert.Equal(35f, car.GetComponent<VelocityLimit>().VelocityClamp);
		Assert.Equal(4f, car.GetComponent<SteerTween>().Tilt);
		Assert.Equal("Max Speed: 35", sliders.MaxSpeedText.text);
		sliders.OnSave();
		// New instances of the same prefab read back the saved 35 clamp, and engine power 50 as
		// the Blackboard "Speed". A prefab with another name keeps 20, because values are saved
		// per car name.
		GameObject again = (GameObject)UnityEngine.Object.Instantiate(prefab), other = (GameObject)UnityEngine.Object.Instantiate(CarPrefab("Other"));
		Assert.Equal(35f, again.GetComponent<VelocityLimit>().VelocityClamp);
		Assert.Equal(50f, again.GetComponent<Blackboard>().GetValue<float>("Speed"));
		Assert.Equal(20f, other.GetComponent<VelocityLimit>().VelocityClamp);
		NoErrors();
	}
}

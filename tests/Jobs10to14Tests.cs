using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Android;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public abstract class Jobs10to14Base : GameTest
{
	protected static void Ads(int seed = 0)
	{
		Random.InitState(seed);
		Host.Start(null, typeof(Launcher).Assembly);
	}

	protected static AudioMixer Music()
	{
		var go = new GameObject("Music");
		go.AddComponent<AudioSource>();
		var music = go.AddComponent<MusicManager>();
		music.MainMixer = new AudioMixer();
		return music.MainMixer;
	}

	protected static float Mixer(AudioMixer mixer, string name)
	{
		mixer.GetFloat(name, out float v);
		return v;
	}

	protected static T Off<T>(string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static Button Btn(string name)
	{
		var b = Make<Button>(name);
		Make<Text>("Label", b.transform);
		return b;
	}

	// The garage scene: camera, generator over a CarInfoList, selector, UI, and the persistent Purchaser and MusicManager.
	protected static CarInfoList Cars(params string[] cars)
	{
		var list = ScriptableObject.CreateInstance<CarInfoList>();
		string[] ids = { Purchaser.Car2Icecream, Purchaser.Car3Cowboy };
		list.Cars = cars.Select((car, i) => Host.Prefab("Info" + i, go =>
		{
			var info = go.AddComponent<CheckGarageCar>();
			info.Car = Host.Prefab(car, null);
			info.Coins = 500;
			info.Real = 1.5f;
			info.CarName = car;
			info.InAppId = ids[i];
			info.UnlockSound = AudioClip.Create("go", 4410, 1, 44100, false);
		}).GetComponent<CheckGarageCar>()).ToArray();
		Make<Purchaser>().CarsList = list;
		return list;
	}

	protected static GarageUI Garage(params string[] cars)
	{
		Music();
		CarInfoList list = Cars(cars);
		var cam = Make<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.orthographic = true;
		var gen = Off<GarageGenerator>();
		gen.SegmentPrefab = Host.Prefab("Segment", go =>
		{
			new GameObject("Place").transform.SetParent(go.transform, false);
			new GameObject("Lock").AddComponent<SpriteRenderer>().transform.SetParent(go.transform, false);
		});
		gen.StartPoint = new GameObject("Start").transform;
		gen.SegmentWidth = 4;
		gen.CarsList = list;
		gen.gameObject.SetActive(true);
		var sel = Make<GarageSelector>();
		Set(sel, "Camera", cam);
		Set(sel, "GarageGenerator", gen);
		var ui = Off<GarageUI>();
		ui.gameObject.AddComponent<AudioSource>();
		ui.CoinsLabel = Make<Text>("Coins");
		ui.CarNameLabel = Make<Text>("Name");
		ui.BuyWithCoinsButton = Btn("BuyCoins");
		ui.BuyWithRealButton = Btn("BuyReal");
		ui.PlayButton = Btn("Play");
		ui.Generator = gen;
		ui.Selector = sel;
		ui.Blocker = new GameObject("Blocker");
		ui.Blocker.SetActive(false);
		ui.ChangeCarSound = AudioClip.Create("change", 100, 1, 1000, false);
		ui.LockedSound = AudioClip.Create("locked", 100, 1, 1000, false);
		ui.gameObject.SetActive(true);
		return ui;
	}
}

public class Jobs10to14GameOverTests : Jobs10to14Base
{
	static GameOverMenu Menu(out VideoRewardAnimation coins, out HeartRewardAnimation heart, out AppearHideTween button)
	{
		var menu = Off<GameOverMenu>("GameOver");
		Set(menu, "Odometer", new GameObject("Odometer", typeof(RectTransform)).GetComponent<RectTransform>());
		Set(menu, "ScreenshotHolder", Make<RawImage>());
		var buttons = new GameObject("Buttons");
		buttons.SetActive(false);
		button = Make<AppearHideTween>("Video", buttons.transform);
		Set(button, "ShowFrom", new Vector3(0, -5, 0));
		Set(menu, "ButtonsHolder", buttons);
		coins = Make<Text>("Coins").gameObject.AddComponent<VideoRewardAnimation>();
		coins.CoinsText = coins.GetComponent<Text>();
		heart = Make<Image>("Heart").gameObject.AddComponent<HeartRewardAnimation>();
		heart.Icon = heart.GetComponent<Image>();
		heart.Sound = Make<AudioSource>("Sound");
		Set(menu, "RewardAnimation", coins);
		Set(menu, "HeartRewardAnimation", heart);
		menu.gameObject.SetActive(true);
		return menu;
	}

	[Fact]
	public void J10_GameOverScreen_ScreenshotShowsButtons_VideoRewardAnimates()
	{
		Ads(3);
		Music();
		Make<HealthManager>();
		GameOverMenu menu = Menu(out var coins, out var heart, out var button);
		Assert.False(button.gameObject.activeInHierarchy);
		Host.Step();
		Assert.True(button.gameObject.activeInHierarchy);
		Assert.NotNull(Get<RawImage>(menu, "ScreenshotHolder").texture);
		Assert.True(button.transform.position.y < -1f);
		Host.Run(1.1f);
		Assert.Equal(0f, button.transform.position.y, 2);
		menu.ShowAds();
		Assert.True(heart.gameObject.activeSelf);
		Assert.False(coins.gameObject.activeSelf);
		Host.Run(2f);
		Assert.Equal(1, HealthManager.Instance.Health);
		Time.timeScale = 0;
		heart.ShowAnimation(1f);
		Host.Run(3f);
		Assert.Equal(2, HealthManager.Instance.Health);
		Time.timeScale = 1;
		menu.ShowAds();
		Assert.True(coins.gameObject.activeSelf);
		Assert.Equal("+150", coins.CoinsText.text);
		Host.Run(0.5f);
		Assert.True(coins.CoinsText.color.a > 0.9f);
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_VideoOffer_OnIntervalthGameOverSinceLastAd_InterstitialPastIt()
	{
		Ads(3);
		Music();
		var check = Off<CheckContentAvailable>();
		var offer = new GameObject("Offer");
		var label = Make<Text>();
		var heart = Make<Image>();
		Set(check, "_object", offer);
		Set(check, "CoinBonusLabel", label);
		Set(check, "HeartIcon", heart);
		var client = (AndroidAppodealClient)Appodeal.Client;
		System.Action<int> gameOver = n =>
		{
			check.gameObject.SetActive(false);
			PlayerPrefs.SetInt("GameOverCount", n);
			check.gameObject.SetActive(true);
		};
		gameOver(3);
		Assert.False(offer.activeSelf);
		gameOver(4);
		Assert.True(offer.activeSelf && heart.gameObject.activeSelf && !label.gameObject.activeSelf);
		AdvertisingManager.Instance.ShowVideo();
		gameOver(7);
		Assert.False(offer.activeSelf);
		gameOver(8);
		Assert.True(offer.activeSelf && label.gameObject.activeSelf && !heart.gameObject.activeSelf);
		Assert.Equal("150", label.text);
		int shown = client.Shown;
		gameOver(9);
		Assert.False(offer.activeSelf);
		Assert.Equal(shown + 1, client.Shown);
		gameOver(13);
		Assert.True(offer.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_GameOverButtons_SaveShareLeaderboardEveryplay()
	{
		Ads();
		Host.AddResource("Managers/DistanceManager", Host.Prefab("DistanceManager", go =>
		{
			go.AddComponent<AudioSource>();
			go.AddComponent<DistanceManager>();
		}));
		Make<Leaderboards>();
		GameOverMenu menu = Menu(out _, out _, out _);
		Host.Step();
		foreach (string f in Directory.GetFiles(Application.persistentDataPath, "Yield_*.jpg")) File.Delete(f);
		menu.SaveScreenshot();
		Assert.Single(Directory.GetFiles(Application.persistentDataPath, "Yield_*.jpg"));
		menu.ShowLeaderboard();
		Assert.Contains("ShowLeaderboardUI", Host.Log);
		int modals = Everyplay.SharingModalShown, shown = Everyplay.Shown;
		menu.StartRecord();
		Assert.True(Everyplay.IsRecording());
		menu.StopRecord();
		menu.StartRecord();
		menu.StopRecord();
		Assert.Equal(modals + 2, Everyplay.SharingModalShown);
		Assert.Equal("Yield", Everyplay.Metadata["Game"]);
		menu.OpenEveryplay();
		Assert.Equal(shown + 1, Everyplay.Shown);
		menu.Share();
		Assert.Equal("I get 0 score in Yield", ShareManager.Text);
		Assert.Same(Get<RawImage>(menu, "ScreenshotHolder").texture, ShareManager.Image);
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_RestartFast_ReloadsMainAndCheckRestartStartsTheRunOnce()
	{
		int pressed = 0;
		GameStateEvents.Instance.GameStarted += () => pressed++;
		Host.RegisterScene("main", () =>
		{
			var check = Make<CheckRestart>();
			check.StartButton = Make<Button>();
			check.StartButton.onClick.AddListener(Make<StartGame>().Play);
		});
		var go = new GameObject("GameOverUI");
		go.AddComponent<XmlBehaviorTree>();
		go.AddComponent<RestartLevel>().RestartFast();
		Host.Step();
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		var restart = Object.FindObjectOfType<CheckRestart>();
		Host.Send(restart, "OnStartLevelLoaded");
		Host.Send(restart, "OnStartLevelLoaded");
		Assert.Equal(1, pressed);
		Assert.Equal(GameState.Playing, GameStateEvents.Instance.State);
		Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
		NoErrors();
	}
}

public class Jobs10to14AdsTests : Jobs10to14Base
{
	[Fact]
	public void J11_Ads_VideoPaysChosenRewardOnClose_InterstitialOnlyCloses()
	{
		Ads(3);
		AudioMixer mixer = Music();
		var ads = AdvertisingManager.Instance;
		Assert.Equal(AdvertisingReward.Heart, ads.CurrentReward);
		var rewards = new List<AdvertisingReward>();
		int closed = 0;
		ads.OnReward += rewards.Add;
		ads.AdClosed += () => closed++;
		PlayerPrefs.SetInt("Coins", 40);
		ads.onRewardedVideoShown();
		Assert.Equal(-80f, Mixer(mixer, "MainVolume"));
		ads.ShowVideo();
		Assert.Equal(0f, Mixer(mixer, "MainVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("BonusHeart"));
		Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(AdvertisingReward.Coins150, ads.CurrentReward);
		ads.ShowVideo();
		Assert.Equal(190, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(new[] { AdvertisingReward.Heart, AdvertisingReward.Coins150 }, rewards);
		ads.ShowInterstitial();
		Assert.Equal(3, closed);
		Assert.Equal(2, rewards.Count);
		Assert.Equal(190, PlayerPrefs.GetInt("Coins"));
		NoErrors();
	}

	// Seeds whose first draw lies just below or above 0.3 and 0.7.
	[Theory]
	[InlineData(9390, AdvertisingReward.Heart)]
	[InlineData(10594, AdvertisingReward.Coins150)]
	[InlineData(4904, AdvertisingReward.Coins150)]
	[InlineData(6108, AdvertisingReward.Coins100)]
	public void Jobs10to14_RewardThresholds(int seed, AdvertisingReward reward)
	{
		Ads(seed);
		Assert.Equal(reward, AdvertisingManager.Instance.CurrentReward);
	}
}

public class Jobs10to14GarageTests : Jobs10to14Base
{
	static bool Shown(Button b) { return b.gameObject.activeSelf; }

	[Fact]
	public void J12_Garage_DragSnapsToNextCar_BuyWithExactCoins_Play()
	{
		PlayerPrefs.SetInt("Coins", 500);
		GarageUI ui = Garage("GarageCar_1_NIMI", "GarageCar_2");
		Host.Step();
		SpriteRenderer[] locks = ui.Generator.Locks;
		Assert.False(locks[0].gameObject.activeSelf);
		Assert.True(locks[1].gameObject.activeSelf);
		Assert.True(Shown(ui.PlayButton) && !Shown(ui.BuyWithCoinsButton));
		Assert.Equal("500", ui.CoinsLabel.text);
		Input.mousePosition = new Vector3(360, 640, 0);
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.mousePosition = new Vector3(680, 640, 0);
		Host.Run(0.1f);
		Input.SetMouseButton(0, false);
		Host.Run(1f);
		Assert.Equal(1, ui.Selector.CurrentCarNum);
		Assert.InRange(Camera.main.transform.position.x, -4.1f, -3.9f);
		Assert.Contains(ui.ChangeCarSound, ui.GetComponent<AudioSource>().oneShots);
		Assert.True(Shown(ui.BuyWithCoinsButton) && Shown(ui.BuyWithRealButton) && !Shown(ui.PlayButton));
		Assert.Equal("500", ui.BuyWithCoinsButton.GetComponentInChildren<Text>().text);
		Assert.Equal("$ 1.50", ui.BuyWithRealButton.GetComponentInChildren<Text>().text);
		Assert.Equal("GarageCar_2", ui.CarNameLabel.text);
		ui.OnBuyWithCoins();
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("GarageCar_2"));
		Assert.True(Shown(ui.PlayButton) && !Shown(ui.BuyWithCoinsButton));
		Host.Run(1.1f);
		Assert.False(locks[1].gameObject.activeSelf);
		ui.OnPlay();
		Assert.True(ui.Blocker.activeSelf);
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "main", 1f));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_BuyOneCoinShort_ShakesLockOnceAndChargesNothing()
	{
		PlayerPrefs.SetInt("Coins", 499);
		GarageUI ui = Garage("GarageCar_2");
		Host.Step();
		Transform lockT = ui.Generator.Locks[0].transform;
		ui.OnBuyWithCoins();
		Host.Run(0.1f);
		ui.OnBuyWithCoins();
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, lockT.eulerAngles.z)) > 5f);
		Host.Run(1f);
		Assert.Equal(0f, Mathf.DeltaAngle(0, lockT.eulerAngles.z), 1);
		Assert.Single(ui.GetComponent<AudioSource>().oneShots, ui.LockedSound);
		Assert.Equal(499, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("GarageCar_2"));
		Assert.True(Shown(ui.BuyWithCoinsButton));
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_ClosedCarTryUnlock_PaysAndShowsOpenCar()
	{
		var closed = Host.Prefab("Closed", go => go.AddComponent<ClosedCar>().CostUi = Make<Text>("Cost", go.transform));
		var check = Off<CheckGarageCar>();
		check.Car = Host.Prefab("GarageCar_5", null);
		check.ClosedCar = closed;
		check.Coins = 300;
		check.gameObject.SetActive(true);
		PlayerPrefs.SetInt("Coins", 299);
		Host.Step();
		var car = check.GetComponentInChildren<ClosedCar>();
		Assert.Equal("300 Coins", car.CostUi.text);
		car.TryUnlock();
		Assert.Equal(299, PlayerPrefs.GetInt("Coins"));
		PlayerPrefs.SetInt("Coins", 300);
		car.TryUnlock();
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("GarageCar_5"));
		Assert.Null(check.GetComponentInChildren<ClosedCar>());
		Assert.NotNull(check.transform.Find("GarageCar_5(Clone)"));
		Assert.Single(Analytics.MonoSingleton<Analytics.Flurry>.Instance.Events, e => e.Name == "BuyCar" && e.Parameters["CarName"] == "GarageCar_5");
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_CarLoaderAndInstantiator_SpawnSelectedCar()
	{
		PlayerPrefs.SetInt("SelectedCar", 1);
		Host.AddResource("MainCars/1 IceCreamTruck", Host.Prefab("1 IceCreamTruck", null));
		Host.AddResource("MainCars/10 UFO", Host.Prefab("10 UFO", null));
		Make<CarLoader>();
		Assert.NotNull(GameObject.Find("1 IceCreamTruck(Clone)"));
		Assert.Null(GameObject.Find("10 UFO(Clone)"));
		var spawner = Off<CarInstantiator>();
		spawner.Prefs = new List<GameObject> { Host.Prefab("Only", null) };
		spawner.transform.position = new Vector3(2, 0, 5);
		spawner.gameObject.SetActive(true);
		Transform car = spawner.transform.parent;
		Assert.Equal("Only(Clone)", car.name);
		Assert.Equal(new Vector3(2, 0, 5), car.position);
		NoErrors();
	}
}

public class Jobs10to14PurchaseTests : Jobs10to14Base
{
	static void Process(string id) { Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(id))); }

	[Fact]
	public void J13_Purchases_UnpaidStoreFailsAndGarageUnblocks()
	{
		GarageUI ui = Garage("GarageCar_2");
		Host.Step();
		int failed = 0;
		Purchaser.Instance.PurchaseFailed += () => failed++;
		ui.OnBuyWithReal();
		Assert.Contains("Purchasing product asychronously: 'car_2_icecream'", Host.Log);
		Assert.Equal(1, failed);
		Assert.False(ui.Blocker.activeSelf);
		Assert.True(ui.Selector.Active);
		Assert.Equal(0, PlayerPrefs.GetInt("GarageCar_2"));
		Purchaser.Instance.BuyCar(Purchaser.Car1Nimi);
		Assert.Equal(2, failed);
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_ProcessedPurchaseOutsideGarage_StoresUnlockAndRaisesCarPurchased()
	{
		Cars("GarageCar_2", "GarageCar_3");
		var bought = new List<string>();
		Purchaser.Instance.CarPurchased += bought.Add;
		Process(Purchaser.Car3Cowboy);
		Process("unknown");
		Assert.Equal(1, PlayerPrefs.GetInt("GarageCar_3"));
		Assert.Equal(0, PlayerPrefs.GetInt("GarageCar_2"));
		Assert.Equal(new[] { Purchaser.Car3Cowboy }, bought);
	}

	[Fact]
	public void Jobs10to14_ProcessedPurchaseInGarage_GarageUIUnlocksCar()
	{
		GarageUI ui = null;
		Host.RegisterScene("Garage", () => ui = Garage("GarageCar_2"));
		SceneManager.LoadScene("Garage");
		Host.Run(0.1f);
		Process(Purchaser.Car2Icecream);
		Assert.Equal(1, PlayerPrefs.GetInt("GarageCar_2"));
		Assert.True(ui.PlayButton.gameObject.activeSelf);
		Assert.False(ui.Blocker.activeSelf);
		NoErrors();
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, false)]
	[InlineData(RuntimePlatform.OSXPlayer, false)]
	[InlineData(RuntimePlatform.Android, true)]
	public void Jobs10to14_RestorePurchases_OnlyOnApple(RuntimePlatform platform, bool fails)
	{
		Application.platform = platform;
		var buyer = Make<Purchaser>();
		int failed = 0;
		buyer.PurchaseFailed += () => failed++;
		buyer.RestorePurchases();
		Assert.Equal(fails ? 1 : 0, failed);
		Assert.Equal(!fails, Host.Log.Any(l => l.StartsWith("RestorePurchases continuing")));
	}
}

public class Jobs10to14OptionsTests : Jobs10to14Base
{
	static Toggle Tog(string name)
	{
		var t = Make<Toggle>(name);
		var swap = t.gameObject.AddComponent<ToggleSwap>();
		swap.OnState = new GameObject(name + "On");
		swap.OffState = new GameObject(name + "Off");
		return t;
	}

	static Options Build()
	{
		Music();
		var opt = Off<Options>();
		opt.Mixer = new AudioMixer();
		opt.SoundsToggle = Tog("Sound");
		opt.MusicToggle = Tog("Music");
		opt.ShadowsToggle = Tog("Shadows");
		opt.SoundsToggle.onValueChanged.AddListener(v => opt.SoundEnabled = v);
		opt.MusicToggle.onValueChanged.AddListener(v => opt.MusicEnabled = v);
		opt.ShadowsToggle.onValueChanged.AddListener(v => opt.ShadowsEnabled = v);
		opt.RestorePurchasesButton = new GameObject("Restore");
		opt.gameObject.SetActive(true);
		Host.Step();
		return opt;
	}

	static bool On(Toggle t) { return t.isOn && t.GetComponent<ToggleSwap>().OnState.activeSelf && !t.GetComponent<ToggleSwap>().OffState.activeSelf; }

	[Fact]
	public void J14_Options_DefaultOn_TogglesSwitchMixerQualityAndPrefs()
	{
		Options opt = Build();
		Assert.True(On(opt.SoundsToggle) && On(opt.MusicToggle) && On(opt.ShadowsToggle));
		Assert.Equal(0f, Mixer(opt.Mixer, "SVolume"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.False(opt.RestorePurchasesButton.activeSelf);
		opt.SoundsToggle.isOn = false;
		opt.MusicToggle.isOn = false;
		opt.ShadowsToggle.isOn = false;
		Assert.Equal(-100f, Mixer(opt.Mixer, "SVolume"));
		Assert.Equal(-100f, Mixer(opt.Mixer, "GUIVolume"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled") + PlayerPrefs.GetInt("MusicEnabled") + PlayerPrefs.GetInt("ShadowsEnabled"));
		Assert.True(opt.SoundsToggle.GetComponent<ToggleSwap>().OffState.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Jobs10to14_Options_StoredOffAppliedAtStart_RestoreShownOnIPhone()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		foreach (string key in new[] { "SoundEnabled", "MusicEnabled", "ShadowsEnabled" }) PlayerPrefs.SetInt(key, 0);
		Options opt = Build();
		Assert.False(opt.SoundsToggle.isOn || opt.MusicToggle.isOn || opt.ShadowsToggle.isOn);
		Assert.True(opt.ShadowsToggle.GetComponent<ToggleSwap>().OffState.activeSelf);
		Assert.Equal(-100f, Mixer(opt.Mixer, "GUIVolume"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.True(opt.RestorePurchasesButton.activeSelf);
		NoErrors();
	}
}

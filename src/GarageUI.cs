/*
 * Drives the garage screen: it shows the coin balance and, for the car the selector points at, its
 * name and either the purchase buttons or the play button. Buying with coins deducts the price
 * locally, while buying with real money goes through Purchaser and waits for its success or
 * failure event. Unlocks are saved in PlayerPrefs under the car object's name, then the lock
 * sprite is animated away. Play stores the chosen index and loads the main scene once the car's
 * sound ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class GarageUI : MonoBehaviour
{
	public Text CoinsLabel;
	public Button BuyWithCoinsButton;
	public Button BuyWithRealButton;
	public Button PlayButton;
	public Sprite UnlockedSprite;
	public Text CarNameLabel;

	public GarageGenerator Generator;
	public GarageSelector Selector;

	public AudioClip ChangeCarSound;
	public AudioClip LockedSound;
	public AudioClip UnlockSound;

	public GameObject Blocker;

	Sequence _animation;
	AudioSource _source;

	/// <summary>
	/// Indexes the generator's car list by the selector's current number, so every read reflects
	/// whichever car is on screen at that moment.
	/// </summary>
	CheckGarageCar CurrentCarInfo { get { return Generator.CarsList.Cars[Selector.CurrentCarNum]; } }

	/// <summary>
	/// Purchase events are bound only while enabled; OnDisable removes the same handlers so a
	/// disabled garage is not called back.
	/// </summary>
	void OnEnable()
	{
		Purchaser.Instance.CarPurchased += OnCarPurchased;
		Purchaser.Instance.PurchaseFailed += OnPurchaseFailed;
	}

	void OnDisable()
	{
		Purchaser.Instance.CarPurchased -= OnCarPurchased;
		Purchaser.Instance.PurchaseFailed -= OnPurchaseFailed;
	}

	void Start()
	{
		MusicManager.Instance.Mute = true;
		_source = GetComponent<AudioSource>();
		Selector.OnCurrentCarChanged += CarChanged;
		UpdateCoins();
		UpdateButtons();
	}

	void CarChanged(int i)
	{
		_source.PlayOneShot(ChangeCarSound);
		UpdateButtons();
	}

	void UpdateButtons()
	{
		bool unlocked = CurrentCarInfo.IsOpened();

		// Both buttons are activated first so GetComponentInChildren, which skips inactive objects
		// by default, can find their labels; their visibility is then set from the lock state.
		BuyWithCoinsButton.gameObject.SetActive(true);
		BuyWithRealButton.gameObject.SetActive(true);

		BuyWithCoinsButton.GetComponentInChildren<Text>().text = CurrentCarInfo.Coins.ToString("D");
		BuyWithRealButton.GetComponentInChildren<Text>().text = "$ " + CurrentCarInfo.Real.ToString("0.00");
		BuyWithCoinsButton.gameObject.SetActive(!unlocked);
		BuyWithRealButton.gameObject.SetActive(!unlocked);
		PlayButton.gameObject.SetActive(unlocked);

		CarNameLabel.text = CurrentCarInfo.CarName;
	}

	public void UpdateCoins()
	{
		int coins = CoinsManager.Instance.Coins;
		CoinsLabel.text = coins.ToString();
	}

	public void OnBuyWithCoins()
	{
		int coins = CoinsManager.Instance.Coins;
		// A price equal to the balance is allowed: with 300 coins and a 300-coin car the balance
		// becomes 0 and the car unlocks; any shortfall shakes the lock instead.
		if (CurrentCarInfo.Coins <= coins)
		{
			coins -= CurrentCarInfo.Coins;
			CoinsManager.Instance.Coins = coins;
			UnlockCar(Selector.CurrentCarNum);
			return;
		}
		PlayLockedAnimation();
	}

	void UnlockCar(int carId)
	{
		// The unlock flag key is the car object's name, so two cars with the same name share one
		// flag.
		string carPrefName = Generator.CarsList.Cars[carId].Car.name;
		PlayerPrefs.SetInt(carPrefName, 1);
		PlayerPrefs.Save();
		Flurry.Instance.LogEvent("BuyCar", new Dictionary<string, string> { { "CarName", carPrefName } });
		UpdateAll();
		PlayUnlockAnimation(carId);
	}

	void PlayLockedAnimation()
	{
		SpriteRenderer lockSprite = Generator.Locks[Selector.CurrentCarNum];
		// A shake already running is not restarted, so repeated taps do not stack rotations.
		if (_animation != null && _animation.IsActive())
			return;

		_source.PlayOneShot(LockedSound);
		// Rotates the lock by +10 degrees, then by -20 degrees relative, and plays the sequence
		// twice with yoyo looping so the second pass runs backwards.
		_animation = DOTween.Sequence()
			.Append(lockSprite.transform.DORotate(Vector3.forward * 10.0f, 0.1f).SetRelative().SetEase(Ease.Linear))
			.Append(lockSprite.transform.DORotate(Vector3.forward * -20.0f, 0.2f).SetRelative().SetEase(Ease.Linear))
			.SetLoops(2, LoopType.Yoyo);
	}

	void PlayUnlockAnimation(int carId)
	{
		_source.PlayOneShot(UnlockSound);
		SpriteRenderer lockSprite = Generator.Locks[carId];
		lockSprite.sprite = UnlockedSprite;
		// After a half-second delay the lock grows to 2.6 times its size and fades out over 0.5 s,
		// then is deactivated.
		lockSprite.transform.DOScale(Vector3.one * 2.6f, 0.5f).SetDelay(0.5f);
		lockSprite.DOFade(0.0f, 0.5f).SetDelay(0.5f).OnComplete(() => lockSprite.gameObject.SetActive(false));
	}

	public void UpdateAll()
	{
		UpdateCoins();
		UpdateButtons();
	}

	public void OnPlay()
	{
		// Stores the chosen car's index under SelectedCar for the next scene to read.
		PlayerPrefs.SetInt("SelectedCar", Selector.CurrentCarNum);
		PlayerPrefs.Save();
		Flurry.Instance.LogEvent("SelectCar", new Dictionary<string, string> { { "CarNumber", Selector.CurrentCarNum.ToString() } });
		StartCoroutine(SelectionSound());
	}

	IEnumerator SelectionSound()
	{
		// Blocks input and disables the selector so the car cannot change while its sound plays;
		// the scene loads once the clip's length has elapsed.
		Blocker.SetActive(true);
		_source.PlayOneShot(CurrentCarInfo.UnlockSound);
		Selector.Active = false;
		yield return new WaitForSeconds(CurrentCarInfo.UnlockSound.length);
		SceneManager.LoadScene("main");
	}

	public void OnBuyWithReal()
	{
		Debug.Log("Buy With Real");
		// Input stays blocked until Purchaser raises CarPurchased or PurchaseFailed, and both
		// handlers release it.
		Blocker.SetActive(true);
		Selector.Active = false;
		Purchaser.Instance.BuyCar(CurrentCarInfo.InAppId);
	}

	void OnCarPurchased(string carInAppId)
	{
		Debug.Log("Car Purchased");
		Blocker.SetActive(false);
		Selector.Active = true;
		// Maps the purchased in-app id back to its index; First throws if no car has that id.
		CheckGarageCar car = Generator.CarsList.Cars.First(c => c.InAppId == carInAppId);
		int carId = System.Array.IndexOf(Generator.CarsList.Cars, car);
		Debug.Log(car.name + " " + carId);
		UnlockCar(carId);
	}

	void OnPurchaseFailed()
	{
		Debug.Log("Car Purchase Failed");
		Blocker.SetActive(false);
		Selector.Active = true;
	}
}

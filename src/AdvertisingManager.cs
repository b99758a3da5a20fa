/*
 * Wraps Appodeal interstitial and rewarded-video ads in a persistent singleton created before the
 * first scene loads. Awake registers this object as the listener for both ad types and then
 * initializes the SDK. The show methods check readiness and hand off to Appodeal, whose callbacks
 * come back to the listener methods below. A reward type is rolled in advance, paid into
 * PlayerPrefs when a rewarded video closes, broadcast through OnReward, and rerolled for the next
 * ad. In the editor, readiness is always reported and showing an ad runs the close callback
 * directly, so the reward path can be exercised.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdvertisingManager :
    MonoBehaviour,
    IInterstitialAdListener,
    IRewardedVideoAdListener,
    IDebugExtension
{

    //Settings
    //----------------------------------------------------------------

    public static bool ShowLogs
    {
        // Persisted in PlayerPrefs as 0 or 1 and off by default, so the choice carries across
        // sessions.
        get
        {
            return PlayerPrefs.GetInt("AdverisingManager.ShowLogs", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("AdverisingManager.ShowLogs", value ? 1 : 0);
        }
    }

    //Instance
    //---------------------------------------------------------------

    public static AdvertisingManager Instance { get; private set; }

    //Events
    //---------------------------------------------------------------

    public event System.Action AdClosed = delegate { };
    /// <summary>
    /// Unlike AdClosed this has no default handler and is null until someone subscribes, hence the
    /// check before raising it.
    /// </summary>
    public event Action<AdvertisingReward> OnReward;

    //Properties
    //--------------------------------------------------------------

    public AdvertisingReward CurrentReward { get; private set; }

    public bool IsWatchVideoReady {
        get {
            if (Application.isEditor)
            {
                this.Log("IsWatchVideoReady in Editor always true");
                return true;
            }
            var result = Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
            this.Log("IsWatchVideoReady = " + result);
            return result;
        }
    }

    public bool IsInterstitialReady {
        get {
            if (Application.isEditor)
            {
                this.Log("IsInterstitialReady in Editor always true");
                return true;
            }
            var result = Appodeal.isLoaded(Appodeal.INTERSTITIAL);
            this.Log("IsInterstitialReady = " + result);            
            return result;
        }
    }

    //==============================================================
    #region Initialization

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Initialize() {
        Debug.Log("AdvM: Create");
        // Runs once before the first scene; AddComponent triggers Awake, which marks the object to
        // survive scene loads.
        Instance = new GameObject("AdvertisingManager").AddComponent<AdvertisingManager>();
    }

    void Awake()
    {
        this.Log("Awake");
        DontDestroyOnLoad(gameObject);
        // Rolled up front so CurrentReward is set before the first rewarded video closes or is
        // read.
        DecideNextReward();

        this.Log("Android");
        var appKey = "YOUR_APPODEAL_APP_KEY";

        // Listeners are set first, then both ad types are requested in one initialize call by
        // OR-ing their flags.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);

        Appodeal.initialize(appKey,
            Appodeal.INTERSTITIAL |
            Appodeal.REWARDED_VIDEO);

        this.Log("EndAwake");
    }

    #endregion

    //==========================================================
    #region User actions

    public void ShowVideo()
    {
        // In the editor no ad is shown; the close callback runs at once, paying the current reward
        // and rerolling it.
        if (Application.isEditor)
        {
            this.Log("ShowVideo in Editor");

            //simulate reward event
            onRewardedVideoClosed();
        }
        else
        {
            this.Log("ShowVideo");
            // On a device nothing happens when the video has not loaded, so callers can check
            // IsWatchVideoReady first to avoid a silent no-op.
            if (IsWatchVideoReady)
            {
                this.Log("Appodeal.show(Appodeal.REWARDED_VIDEO)");
                Appodeal.show(Appodeal.REWARDED_VIDEO);
            }
        }        
    }

    public void ShowInterstitial()
    {
        if (Application.isEditor)
        {
            this.Log("ShowInterstitial in Editor");
            onInterstitialClosed();
        }
        else
        {
            this.Log("ShowInterstitial");
            if (IsInterstitialReady)
            {
                this.Log("Appodeal.show(Appodeal.INTERSTITIAL)");
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }
        
    }

    #endregion

    //============================================================
    #region Helpers

    private void DecideNextReward()
    {
        // Splits [0,1] into bands: below 0.3 gives Heart (30%), 0.3 up to 0.7 gives Coins150
        // (40%), and the rest gives Coins100 (30%); for example, 0.55 falls in the middle band and
        // yields Coins150.
        float rewardChance = UnityEngine.Random.Range(0.0f, 1.0f);
        if (rewardChance < 0.3f)
        {
            CurrentReward = AdvertisingReward.Heart;
        }
        else if (rewardChance < 0.7f)
        {
            CurrentReward = AdvertisingReward.Coins150;
        }
        else
        {
            CurrentReward = AdvertisingReward.Coins100;
        }
        this.Log("DecideNextReward -> " + CurrentReward);
    }

    #endregion

    //===========================================================
    #region IInterstitialAdListener

    public void onInterstitialLoaded()
    {
        this.Log("onInterstitialLoaded");
    }

    public void onInterstitialFailedToLoad()
    {
        this.Log("onInterstitialFailedToLoad");
    }

    public void onInterstitialShown()
    {
        this.Log("onInterstitialShown");
    }

    public void onInterstitialClosed()
    {
        // AdClosed starts with an empty handler, so raising it needs no null check.
        AdClosed();
        this.Log("onInterstitialClosed");
    }

    public void onInterstitialClicked()
    {
        this.Log("onInterstitialClicked");
    }

    #endregion

    //===================================================================
    #region IRewardedVideoAdListener

    //beware – they are lowercase just because they IMPLEMENT another interfasce

    public void onRewardedVideoLoaded()
    {
        this.Log("onNonSkippableVideoLoaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        this.Log("onNonSkippableVideoFailedToLoad");
    }

    public void onRewardedVideoShown()
    {
        this.Log("onNonSkippableVideoShown");
        // Music is muted while the rewarded video plays and unmuted in onRewardedVideoClosed.
        MusicManager.Instance.AdMute = true;
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        this.Log("onNonSkippableVideoFinished");
    }

    public void onRewardedVideoClosed()
    {
        this.Log("onNonSkippableVideoClosed");
        MusicManager.Instance.AdMute = false;
        // Coin rewards add to the stored total under the same Coins key CoinsManager uses, so 250
        // becomes 400 for Coins150; a Heart only sets the BonusHeart flag, which HealthManager
        // consumes on its next Awake.
        var prevCoins = PlayerPrefs.GetInt("Coins");
        if (CurrentReward == AdvertisingReward.Coins100)
        {     
            PlayerPrefs.SetInt("Coins", prevCoins + 100);
        }
        if (CurrentReward == AdvertisingReward.Coins150)
        {
            PlayerPrefs.SetInt("Coins", prevCoins + 150);
        }
        if (CurrentReward == AdvertisingReward.Heart)
        {
            PlayerPrefs.SetInt("BonusHeart", 1);
        }
        if (OnReward != null)
        {
            this.Log("OnReward");
            // Subscribers receive the reward just granted; it is rerolled only after AdClosed, so
            // CurrentReward still matches during both events.
            OnReward(CurrentReward);
        }
        else
        {
            this.Log("No subscribers for OnReward");
        }
        AdClosed();
        DecideNextReward();
    }
    #endregion

    //======================================================================
    #region IDebugExtension

    public string DebugPrefix {
        get { return "AdvM"; }
    }

    public bool ShowDebugLog {
        // Debug logging follows the persisted ShowLogs setting.
        get { return AdvertisingManager.ShowLogs; }
    }
    #endregion
}

/*
 * Each time its panel is enabled, this either offers a rewarded video or forces an interstitial,
 * depending on how many game overs have passed since the last ad closed. The game-over count at
 * the last ad close is kept in PlayerPrefs, so the spacing survives restarts. When exactly
 * Interval game overs have passed and a video is ready, it shows the offer with a heart icon or a
 * coin amount. Past Interval, it shows an interstitial if one is ready. Closing any ad resets the
 * baseline.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CheckContentAvailable : MonoBehaviour
{
    [SerializeField] private GameObject _object;
    [SerializeField] private Text CoinBonusLabel;
    [SerializeField] private Image HeartIcon;
    [SerializeField] private UnityEvent OnEnabled;
    [SerializeField] private int Interval = 4;

    private void OnEnable()
    {
        // Unsubscribing first keeps a single handler attached across repeated enables.
        AdvertisingManager.Instance.AdClosed -= AdClosed;
        AdvertisingManager.Instance.AdClosed += AdClosed;
        _object.SetActive(false);
        // Example with Interval 4: the last ad closed at game over 10, so game over 14 gives a
        // diff of 4 and the video offer. Game over 15 or later takes the interstitial branch, and
        // below 14 nothing is shown.
        var diff = GameStateEvents.Instance.GameOverCount - _previousAdvertisingGameOverNumber;
        if (diff == Interval)
        {
            if (AdvertisingManager.Instance.IsWatchVideoReady)
            {
                _object.SetActive(true);
                if (AdvertisingManager.Instance.CurrentReward == AdvertisingReward.Heart)
                {
                    CoinBonusLabel.gameObject.SetActive(false);
                    HeartIcon.gameObject.SetActive(true);
                }
                else
                {
                    CoinBonusLabel.gameObject.SetActive(true);
                    HeartIcon.gameObject.SetActive(false);
                    // For non-heart rewards, the enum's underlying integer is shown as the coin
                    // amount.
                    CoinBonusLabel.text = ((int) AdvertisingManager.Instance.CurrentReward).ToString();
                }
                OnEnabled.Invoke();
            }
        }
        else if (diff > Interval)
        {
            if (AdvertisingManager.Instance.IsInterstitialReady)
                AdvertisingManager.Instance.ShowInterstitial();
        }
    }

    private void OnDestroy()
    {
        AdvertisingManager.Instance.AdClosed -= AdClosed;
    }

    private void AdClosed()
    {
        _previousAdvertisingGameOverNumber = GameStateEvents.Instance.GameOverCount;
    }

    private static int _previousAdvertisingGameOverNumber
    {
        get { return PlayerPrefs.GetInt("PreviousAdvertisingGameOverNumber", 0); }
        set { PlayerPrefs.SetInt("PreviousAdvertisingGameOverNumber", value); }
    }
}

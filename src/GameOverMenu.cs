/*
 * Drives the game-over screen. On Start it requests a screenshot and scales up the odometer; when
 * the screenshot arrives, it displays it, activates the button group and plays each button's
 * appear tween. While enabled, it listens for ad rewards and plays either the coin animation or
 * the heart animation to match. Public methods called from buttons save or share the screenshot,
 * open the leaderboards, show a reward video and control Everyplay recording.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour
{
    [SerializeField]
    private RectTransform Odometer;

    [SerializeField]
    private UnityEvent OnEnabled;

    [SerializeField]
    private RawImage ScreenshotHolder;

    [SerializeField] private VideoRewardAnimation RewardAnimation;
    [SerializeField] private HeartRewardAnimation HeartRewardAnimation;

    [SerializeField] private GameObject ButtonsHolder;

    private void OnEnable()
    {
        // Handlers are attached in OnEnable and removed in OnDisable, so a hidden menu does not
        // react to screenshots or rewards.
        ScreenshotManager.OnScreenshotTaken += ScreenshotManagerOnOnScreenshotTaken;
        AdvertisingManager.Instance.OnReward += AdvertisingOnReward;
        OnEnabled.Invoke();
    }

    private void OnDisable()
    {
        ScreenshotManager.OnScreenshotTaken -= ScreenshotManagerOnOnScreenshotTaken;
        AdvertisingManager.Instance.OnReward -= AdvertisingOnReward;
    }

    private void Start()
    {
        ScreenshotManager.GetScreenshot();
        // SetUpdate(true) lets the scale-up run while the game is paused.
        Odometer.DOScale(new Vector3(1.3f,1.3f,1.3f), 0.5f).SetUpdate(true);
    }

    private void ScreenshotManagerOnOnScreenshotTaken(Texture2D texture2D)
    {
        ScreenshotHolder.texture = texture2D;
        // The buttons appear only once the screenshot has arrived, since saving and sharing cast
        // ScreenshotHolder.texture to Texture2D.
        ButtonsHolder.SetActive(true);
        foreach (var appear in ButtonsHolder.GetComponentsInChildren<AppearHideTween>())
        {
            appear.Show(true);
        }
    }

    public void SaveScreenshot()
    {
        DateTime now = DateTime.Now;
        // The time parts are not zero-padded, so minute 7 appears as 7, not 07, and two saves
        // within the same second get the same name.
        string fileName = "Yield_" + now.Year + "_" + now.Month + "_" + now.Day + "_" + now.Hour + "_" + now.Minute + "_" + now.Second;
        ScreenshotManager.SaveImage((Texture2D)ScreenshotHolder.texture, fileName, "jpg");
    }

    public void ShowLeaderboard()
    {
        Leaderboards.Instance.ShowLeaderboards();
    }

    public void Share()
    {
        float score = DistanceManager.Instance.CurrentDistance;
        ShareManager.ShareImage("I get " + score + " score in Yield", (Texture2D)ScreenshotHolder.texture);
    }

    private void AdvertisingOnReward(AdvertisingReward reward)
    {
        // The reward's integer value is passed to the coin animation; any other reward value plays
        // the heart animation.
        if(reward == AdvertisingReward.Coins100 || reward == AdvertisingReward.Coins150)
        {
            RewardAnimation.ShowAnimation((int)reward);
        }
        else
        {
            HeartRewardAnimation.ShowAnimation();
        }
    }

    public void ShowAds()
    {
        AdvertisingManager.Instance.ShowVideo();
    }

    public void OpenEveryplay()
    {
        EveryplayManager.ShowEveryplay();
    }

    public void ShareEveryplay()
    {
        EveryplayManager.Share();
    }

    public void StartRecord()
    {
        EveryplayManager.StartRecord();
    }

    public void StopRecord()
    {
        EveryplayManager.StopRecord();
    }
}

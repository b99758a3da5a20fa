/*
 * Shows a "+coins" reward text. Awake registers the instance and hides it. ShowAnimation activates
 * the object and runs a coroutine that waits the delay in real time, then fades the text in while
 * shrinking it from 1.5 to full size, and fades it out later. Every tween uses unscaled time, so
 * all of it plays while the game is paused.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardAnimation : MonoBehaviour
{
    public Text CoinsText;

    public static VideoRewardAnimation Instance { get; private set; }

    private void Awake()
    {
        // Hidden until ShowAnimation, like HeartRewardAnimation.
        Instance = this;
        // StartCoroutine needs an active object, which is why ShowAnimation activates it first.
        gameObject.SetActive(false);
    }

    public void ShowAnimation(int coins, float delay = 0)
    {
        gameObject.SetActive(true);
        StartCoroutine(RewardAnimation(coins, delay));
    }

    private IEnumerator RewardAnimation(int coins, float delay)
    {
        CoinsText.text = "+" + coins;
        // The text starts fully transparent, so nothing shows during the delay.
        CoinsText.color = new Color(CoinsText.color.r, CoinsText.color.g, CoinsText.color.b, 0);
        yield return new WaitForSecondsRealtime(delay);

        CoinsText.DOFade(1, 0.4f).SetEase(Ease.InQuad).SetUpdate(true);
        CoinsText.transform.DOScale(Vector3.one, 0.4f).ChangeStartValue(Vector3.one * 1.5f).SetEase(Ease.InQuad).SetUpdate(true);
        // The fade-out starts 1.5 s after the fade-in begins, so the text stays fully shown for
        // 1.1 s and is gone at 1.9 s. The object itself stays active afterwards.
        CoinsText.DOFade(0, 0.4f).SetDelay(1.5f).SetEase(Ease.Linear).SetUpdate(true);
    }
}

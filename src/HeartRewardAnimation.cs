/*
 * Plays a heart icon that pops in and later fades out, then adds one health point. A static
 * Instance gives access to it, and the object hides itself in Awake until ShowAnimation activates
 * it. All the timing uses real time, so the animation runs while the game is paused.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeartRewardAnimation : MonoBehaviour
{
    public Image Icon;
    public AudioSource Sound;

    public static HeartRewardAnimation Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void ShowAnimation(float delay = 0)
    {
        gameObject.SetActive(true);
        StartCoroutine(RewardAnimation(delay));
    }

    private IEnumerator RewardAnimation(float delay = 0)
    {
        yield return new WaitForSecondsRealtime(delay);       
        yield return null;   
       

        Sound.gameObject.SetActive(true);
        Icon.DOFade(1, 0.4f).ChangeStartValue(0f).SetEase(Ease.InQuad).SetUpdate(true);
        Icon.transform.DOScale(Vector3.one, 0.4f).ChangeStartValue(Vector3.one * 1.5f).SetEase(Ease.InQuad).SetUpdate(true);
        // The fade-out waits 1.5 s, so the icon stays fully visible from about 0.4 s to 1.5 s.
        Icon.DOFade(0, 0.4f).SetDelay(1.5f).SetEase(Ease.Linear).SetUpdate(true);

        yield return new WaitForSecondsRealtime(1.5f);
        // Health rises at 1.5 s, when the fade-out begins, not after the icon has vanished.
        HealthManager.Instance.Health++;
    }
}

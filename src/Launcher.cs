/*
 * Runs the launch intro: it keeps the screen awake, flags that the start animation should play,
 * waits for the splash screen to end, plays the logo sequence, then loads Level asynchronously
 * with a loading indicator shown meanwhile.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Launcher : MonoBehaviour
{
	public GameObject CarHolder;
	public Image FrontBlur;
	public Image BackBlur;
	public Image Title;
	public AppearHideTween GameLogo;
	public GameObject LoadingCircle;
	
	public string Level = "main";

	IEnumerator Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPrefs.SetInt("ShowStartAnimation", 1);
		// The car stays hidden so it does not appear over the splash screen.
		CarHolder.SetActive(false);
		
		yield return new WaitForEndOfFrame();

		// Wait until the splash screen hides
		while (Application.isShowingSplashScreen)
		{
			yield return new WaitForEndOfFrame();
		}

		Application.targetFrameRate = 60;
		CarHolder.SetActive(true);
		yield return StartCoroutine(AnimateLogo());
		LoadingCircle.SetActive(true);
		yield return SceneManager.LoadSceneAsync(Level);
		LoadingCircle.SetActive(false);
	}

	IEnumerator AnimateLogo()
	{
		GetComponent<AudioSource>().Play();
		Title.DOFade(0.0f, 0.7f).SetDelay(2.0f);
		// From() with SetRelative makes the car slide in from an offset of (-1100, 450) to its
		// placed position, starting 1.5 s in.
		CarHolder.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-1100, 450), 1f).From().SetRelative().SetDelay(1.5f);
		FrontBlur.DOFade(0, 0.5f).SetDelay(2.25f).SetEase(Ease.Linear);
		BackBlur.DOFade(0, 0.5f).SetDelay(2.25f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(4.5f);
		// Slides the car out by the opposite offset while the blurs fade back in.
		CarHolder.GetComponent<RectTransform>().DOAnchorPos(new Vector2(1100, -450), 1f).SetRelative().SetEase(Ease.InQuad);
		FrontBlur.DOFade(1, 0.5f).SetDelay(0).SetEase(Ease.Linear);
		BackBlur.DOFade(1, 0.5f).SetDelay(0).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1.0f);
		GameLogo.Show(true);
		yield return new WaitForSeconds(2.0f);
	}
}

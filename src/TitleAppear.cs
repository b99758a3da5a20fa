/*
 * Sets up the intro screen: shows the record or stop-record button by Everyplay's recording state,
 * and plays a background fade only when a stored flag is 1. Both paths end in AnimationComplete,
 * which unmutes music and hides the background.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TitleAppear : MonoBehaviour
{
    #region Constants and fields

    [SerializeField]
    private GameObject Title;
    [SerializeField]
    private Image AppearBackground;
    [SerializeField]
    private GameObject EveryplayRecordBtn;
    [SerializeField]
    private GameObject EveryplayStopRecordBtn;

    public UnityEngine.Events.UnityEvent OnStartAnimation;

    #endregion

    #region Methods

    private void Start()
    {
        EveryplayRecordBtn.SetActive(!Everyplay.IsRecording());
        EveryplayStopRecordBtn.SetActive(Everyplay.IsRecording());

        bool isAnimate = PlayerPrefs.GetInt("ShowStartAnimation", 0) == 1;
        // Cleared on every start, so the animation plays once each time the flag is set.
        PlayerPrefs.SetInt("ShowStartAnimation", 0);
        if (isAnimate)
        {
            AppearBackground.gameObject.SetActive(true);
            AppearBackground.DOFade(0, 1).SetDelay(1);
            // Relative with target 0, this leaves alpha unchanged and only fires the callback at
            // 3.5 + 1 = 4.5 seconds.
            AppearBackground.DOFade(0, 1).SetRelative(true).SetDelay(3.5f).OnComplete(() =>
            {
                StartCoroutine(AnimationComplete());
            });
            OnStartAnimation.Invoke();
        }
        else
        {
            StartCoroutine(AnimationComplete());
        }
    }
    

    private IEnumerator AnimationComplete()
    {
        yield return new WaitForSeconds(0.1f);
        
        MusicManager.Instance.Mute = false;

        AppearBackground.gameObject.SetActive(false);
    }

    #endregion
}

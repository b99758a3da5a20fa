/*
 * Slides an object into place and out again with DOTween. It uses anchored-position tweens when
 * the object has a RectTransform and position tweens otherwise. Awake records the resting
 * position, so each Show first snaps back to it and then tweens from ShowFrom to that spot,
 * whatever a previous Hide left. Hide runs a coroutine that tweens toward HideTo and, after the
 * delay plus the duration in real time, can deactivate the object. Show and hide sounds play when
 * each tween starts, through an AudioSource on the same object if there is one.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using DG.Tweening.Core;

public class AppearHideTween : MonoBehaviour
{
    [SerializeField]
    private float ShowDelay;

    [SerializeField]
    private AudioClip ShowSound;

    [SerializeField]
    private float HideDelay;

    [SerializeField]
    private AudioClip HideSound;

    [SerializeField]
    private bool ShowOnEnable;

    [SerializeField]
    private Vector3 ShowFrom = Vector3.zero;

    [SerializeField]
    private float ShowDuration = 1f;

    [SerializeField]
    private Vector3 HideTo = Vector3.zero;

    [SerializeField]
    private float HideDuration = 1f;

    /// <summary>
    /// When true, tweens run on unscaled time, so they still play while Time.timeScale is zero; the
    /// wait in HideInternal always uses real time whatever this flag is.
    /// </summary>
    [SerializeField]
    private bool IgnoreTimeScale = true;

    private Vector2 _rectTransformStartPosition;

    private Vector3 _transformStartPosition;

    private RectTransform rectTransform;

    private AudioSource _source;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();

        if (rectTransform != null)
        {
            _rectTransformStartPosition = rectTransform.anchoredPosition;
        }
        else
        {
            _transformStartPosition = transform.localPosition;
        }

        _source = GetComponent<AudioSource>();
    }

    public void Show(bool enable)
    {
        if (enable)
            gameObject.SetActive(true);

        if (rectTransform != null)
        {
            rectTransform.anchoredPosition = _rectTransformStartPosition;
            // From() makes the tween start at ShowFrom and end at the anchored position just
            // restored, so the object finishes at its recorded place even if a Hide moved it away.
            rectTransform
                .DOAnchorPos(ShowFrom, ShowDuration)
                .From()
                .SetDelay(ShowDelay)
                .SetUpdate(UpdateType.Normal, IgnoreTimeScale)
                .OnStart(() =>
                {
                    PlayClip(ShowSound);
                });
        }
        else
        {
            transform.localPosition = _transformStartPosition;
            transform
                .DOMove(ShowFrom, ShowDuration)
                .From()
                .SetDelay(ShowDelay)
                .SetUpdate(UpdateType.Normal, IgnoreTimeScale)
                .OnStart(() =>
                {
                    PlayClip(ShowSound);
                });
        }
    }

    private void PlayClip(AudioClip audioClip)
    {
        if (_source == null)
            return;
        _source.PlayOneShot(audioClip);
    }

    public void Hide(bool disable)
    {
        StartCoroutine(HideInternal(disable));
    }

    private IEnumerator HideInternal(bool disable)
    {
        if (rectTransform != null)
        {
            rectTransform
                .DOAnchorPos(HideTo, HideDuration)
                .SetDelay(HideDelay)
                .SetUpdate(UpdateType.Normal, IgnoreTimeScale)
                .OnStart(() =>
                {
                    PlayClip(HideSound);
                });
        }
        else
        {
            transform
                .DOMove(HideTo, HideDuration)
                .SetDelay(HideDelay)
                .SetUpdate(UpdateType.Normal, IgnoreTimeScale)
                .OnStart(() =>
                {
                    PlayClip(HideSound);
                });
        }

        // Waits HideDelay + HideDuration unscaled seconds before deactivating; for example, a
        // delay of 0.2 and a duration of 1 give 1.2 s, when the slide has just ended.
        yield return StartCoroutine(WaitForRealtimeSeconds(HideDelay + HideDuration));

        if (disable)
            gameObject.SetActive(false);
    }

    private IEnumerator WaitForRealtimeSeconds(float seconds)
    {
        float startTime = Time.realtimeSinceStartup;
        // Polls realtimeSinceStartup once per frame; with zero seconds the condition fails on the
        // first check and the coroutine ends without yielding.
        while (startTime + seconds > Time.realtimeSinceStartup)
        {
            yield return null;
        }
    }
}

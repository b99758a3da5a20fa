/*
 * Cycles through tutorial pages in a loop: each page's text slides in from one side while its
 * image fades in, then slides out the other side while the image fades out. Start records the
 * first page's text position as the resting spot for every page, shows page 0, and then switches
 * pages every SwitchInterval seconds. Each switch waits for the hide to finish before the next
 * page appears. Hide stops the cycle, hides the current page and plays the attached AudioSource.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    private const float AppearDisappearTime = 0.8f;

    [SerializeField]
    private GameObject[] Pages;
    [SerializeField]
    float SwitchInterval;

    private int _currentPageNum;
    private Vector3 _textPosition;

	void Start () 
    {
        // Every page's text is placed relative to this one stored position, so all pages share the
        // first page's resting layout.
        _textPosition = Pages[0].GetComponentInChildren<Text>().rectTransform.anchoredPosition;

        StartCoroutine(ShowPage(0));
        InvokeRepeating("SwitchPages", SwitchInterval, SwitchInterval);
	}

    public void Hide()
    {
        // Stops a pending switch coroutine, so no new page appears after the hide starts; tweens
        // already running keep going.
        StopAllCoroutines();
        CancelInvoke("SwitchPages");
        StartCoroutine(HidePage(_currentPageNum));
        GetComponent<AudioSource>().Play();
    }

    private void SwitchPages()
    {
        StartCoroutine(SwitchPagesCoroutine());
    }

    private IEnumerator SwitchPagesCoroutine()
    {
        // Yielding on the nested coroutine holds back the next page until HidePage has deactivated
        // the current one.
        yield return StartCoroutine(HidePage(_currentPageNum));
        StartCoroutine(ShowPage(NextPageNum()));
    }

    private IEnumerator ShowPage(int pageNum)
    {
        _currentPageNum = pageNum;

        GameObject page = Pages[pageNum];
        page.SetActive(true);

        // Show animation
        RectTransform textPos = page.GetComponentInChildren<Text>().rectTransform;
        // The text starts 1300 units against its own right axis and slides to rest; the z part is
        // dropped when the Vector3 is assigned to the Vector2 anchoredPosition.
        textPos.anchoredPosition = _textPosition - textPos.right * 1300f;
        DOTween.To(() => _textPosition - textPos.right * 1300f, 
            v => textPos.anchoredPosition = v, 
            _textPosition, 
            AppearDisappearTime);

        Image image = page.GetComponentInChildren<Image>();
        // The image starts fully transparent, so the fade always runs from 0 to 1 whatever alpha
        // the image had before.
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
        image.DOFade(1f, 0.4f);

        yield return null;
    }

    private IEnumerator HidePage(int pageNum)
    {
        GameObject page = Pages[pageNum];
        
        // Hide animation
        RectTransform textPos = page.GetComponentInChildren<Text>().rectTransform;
        textPos.anchoredPosition = _textPosition;
        // The text slides from rest 1300 units along its right axis, leaving on the side opposite
        // to the one it entered from.
        DOTween.To(() => _textPosition, 
            v => textPos.anchoredPosition = v, 
            _textPosition + textPos.right * 1300f, 
            AppearDisappearTime);

        Image image = page.GetComponentInChildren<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
        image.DOFade(0f, 0.4f);

        // Realtime waiting lets the page hide on schedule even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(AppearDisappearTime);

        page.SetActive(false);
    }

    private int NextPageNum()
    {
        int nextPageNum = _currentPageNum + 1;
        // Wraps to the first page; with 3 pages and the current page at 2, 3 - 3 gives 0.
        if(nextPageNum >= Pages.Length)
        {
            nextPageNum -= Pages.Length;
        }

        return nextPageNum;
    }
}

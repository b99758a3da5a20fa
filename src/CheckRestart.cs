/*
 * When OnStartLevelLoaded runs and the Restart flag in PlayerPrefs is 1, this simulates a click on
 * the start button. It then clears and saves the flag, so the click fires only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CheckRestart : MonoBehaviour
{
    public Button StartButton;

    private void OnStartLevelLoaded()
    {
        int restart = PlayerPrefs.GetInt("Restart");
        if (restart == 1)
        {
            StartButton.OnPointerClick(new PointerEventData(EventSystem.current));
            PlayerPrefs.SetInt("Restart", 0);
            PlayerPrefs.Save();
        }
    }
}

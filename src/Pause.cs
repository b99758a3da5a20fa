/*
 * Pauses by setting Time.timeScale to 0. Togle switches between 0 and 1 and shows or hides the
 * optional pause UI to match.
 */
using UnityEngine;


/// <summary>
/// Дейтсвие, позволяющее поставить игру на паузу.
/// </summary>
public class Pause : Action
{
    public GameObject PauseUI;


    public override ActionResult Process()
    {
        // Process always pauses and leaves PauseUI unchanged.
        Stop();
        return ActionResult.Success;
    }


    public void Stop()
    {
        Time.timeScale = 0f;
    }


    public void Togle()
    {
        // Any scale other than exactly 0 counts as running and gets paused. Resuming always
        // restores 1, not an earlier scale.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;

            if (PauseUI != null)
            {
                PauseUI.SetActive(false);
            }
        }
        else
        {
            Time.timeScale = 0f;

            if (PauseUI != null)
            {
                PauseUI.SetActive(true);
            }
        }
    }
}

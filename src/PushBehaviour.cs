/*
 * Keeps a single object alive across scene loads that schedules an Android local notification when
 * the app pauses and cancels it when the app resumes.
 */
using UnityEngine;

public class PushBehaviour : MonoBehaviour
{
    private const int INACTIVE_TIME = 12; // hours
    private static PushBehaviour _instance = null;

    private void Awake()
    {
        // The first instance persists; any later copy destroys itself.
        if (_instance == null)
        {
            _instance = this;
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            GameObject.Destroy(gameObject);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Notification id 1 fires after 12 × 3600 = 43200 seconds.
            AndroidLocalNotification.SendNotification(1, INACTIVE_TIME * 3600, 
                                                        "Yield", "Come back to Yield!");
        }
        else
        {
            AndroidLocalNotification.CancelNotification(1);
        }
    }
}

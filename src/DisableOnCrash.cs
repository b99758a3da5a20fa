/*
 * Deactivates its own GameObject when the car crashes.
 */
using UnityEngine;

public class DisableOnCrash : MonoBehaviour, ICrashEventHandler {

    public void Crash(CrashReason reason) {
        gameObject.SetActive(false);
    }
}

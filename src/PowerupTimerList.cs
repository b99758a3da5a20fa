/*
 * Adds a PowerupTimerIcon child for each activated powerup that has a timer icon, handing it the
 * powerup before its Start runs.
 */
using UnityEngine;

public class PowerupTimerList : MonoBehaviour {
    public PowerupTimerIcon IconPrefab;

    void Awake() {
        PowerupManager.Instance.PowerupActivated += PowerupActivated;
    }

    void OnDestroy() {
        PowerupManager.Instance.PowerupActivated -= PowerupActivated;
    }

    void PowerupActivated(Powerup powerup) {
        if (powerup.TimerIcon == null) {
            return;
        }
        var timerIcon = Instantiate(IconPrefab, transform);
        timerIcon.transform.localScale = Vector3.one;

        timerIcon.Init(powerup);
    }
}

/*
 * Crashes the parent car into a pit while this trigger overlaps a Pit-layer collider and the car
 * is not mid-steer. The sensor is switched off for as long as the over-pit powerup runs.
 */
using UnityEngine;

public class PitSensor : MonoBehaviour
{
    [SerializeField] private CarSteer _steer;

    private void Awake()
    {
        PowerupManager.Instance.GetPowerupEffect<PEMainCarMovesOverPit>().Started += DeactivateSensor;
        PowerupManager.Instance.GetPowerupEffect<PEMainCarMovesOverPit>().Ended += ActivateSensor;
    }

    private void OnDestroy()
    {
        PowerupManager.Instance.GetPowerupEffect<PEMainCarMovesOverPit>().Started -= DeactivateSensor;
        PowerupManager.Instance.GetPowerupEffect<PEMainCarMovesOverPit>().Ended -= ActivateSensor;
    }

    private void DeactivateSensor()
    {
        gameObject.SetActive(false);
    }

    private void ActivateSensor()
    {
        gameObject.SetActive(true);
    }
        
    private void OnTriggerStay(Collider other)
    {
        // Steering across a pit is allowed; OnTriggerStay repeats every physics step, so the crash
        // still fires if the steer ends over the pit.
        if (_steer.IsSteering)
            return;
        
        if (other.gameObject.layer == (int)SRLayers.Pit)
            GetComponentInParent<Car>().Crash(CrashReason.Pit);
    }
}

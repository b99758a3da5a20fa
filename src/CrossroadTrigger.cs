/*
 * Switches a crossroad box collider from one of two powerup effects, chosen by whether the trigger
 * sits on the main car's road. Awake subscribes and sets the initial desired state. FixedUpdate
 * applies that state only while the main car is within the configured z distance; farther away the
 * collider falls back to its road type's default.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CrossroadTrigger : MonoBehaviour
{
    [SerializeField] private bool _placedOnMainCarRoad;
    [SerializeField] private bool _alwaysDeactivated;
    [SerializeField] private float _distanceToMainCarToActivate;

    private BoxCollider _collider;

    private PowerupEffect _powerup;
    private bool _shouldBeEnabled;

    void Awake()
    {
        _collider = GetComponent<BoxCollider>();

        // Destroyed before subscribing, so _powerup stays null; OnDestroy checks for that.
        if (_alwaysDeactivated)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        if (_placedOnMainCarRoad)
        {
            _powerup = PowerupManager.Instance.GetPowerupEffect<PEOncomingCarsDontStopBeforeCrossroad>();
        }
        else
        {
            _powerup = PowerupManager.Instance.GetPowerupEffect<PECarsStopBeforeCrossroad>();
        }

        _powerup.Started += ActivateEffect;
        _powerup.Ended += DeactivateEffect;

        if (_powerup.IsActive)
        {
            ActivateEffect();
        }
        else
        {
            DeactivateEffect();
        }
    }

    void OnDestroy()
    {
        if (_powerup == null)
            return;

        _powerup.Started -= ActivateEffect;
        _powerup.Ended -= DeactivateEffect;
    }

    void FixedUpdate()
    {
        // A non-positive distance applies the desired state at any range. Example: with distance
        // 10, car z 95 and trigger z 100, the gap is 5, so _shouldBeEnabled is applied.
        if (_distanceToMainCarToActivate <= 0
            || Mathf.Abs(MainCar.Instance.CurrentLogicPosition.z - transform.position.z) <= _distanceToMainCarToActivate)
        {
            _collider.enabled = _shouldBeEnabled;
        }
        else
        {
            _collider.enabled = _placedOnMainCarRoad;
        }
    }

    /// <summary>
    /// An active effect inverts the default: triggers on the main road turn off and triggers on
    /// side roads turn on.
    /// </summary>
    private void ActivateEffect()
    {
        _shouldBeEnabled = !_placedOnMainCarRoad;
    }

    private void DeactivateEffect()
    {
        _shouldBeEnabled = _placedOnMainCarRoad;
    }
}

/*
 * A stop trigger that reports ShouldStop while any collider from another car, or one with no Car
 * parent, is inside its trigger volume. Entries are added on trigger enter and removed on exit.
 * Once a second, starting one second after Awake, destroyed, deactivated or disabled entries are
 * purged. A spawn parameter can swap the default collider for the cortage collider.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ObstacleSensor : MonoBehaviour, IStopTrigger, ISpawnParametersReciever {

    [SerializeField]
    private BoxCollider _defaultCollider;
    [SerializeField]
    private BoxCollider _cortageCollider;

    private Car _car;
    private readonly HashSet<Collider> _triggersSensed = new HashSet<Collider>();

    public bool ShouldStop {
        get {
            return _triggersSensed.Count > 0;
        }
    }

    private void Awake() {
        _car = GetComponentInParent<Car>();
        InvokeRepeating("RecheckTriggers", 1, 1);
    }

    private void RecheckTriggers() {
        // Purges colliders that are destroyed, inactive or disabled, which could otherwise keep
        // ShouldStop true.
        _triggersSensed.RemoveWhere( trigger => trigger == null || ( !trigger.gameObject.activeSelf || !trigger.enabled ) );
    }

    private void OnTriggerEnter(Collider other) {
        // Colliders with no Car parent also count, since null differs from _car.
        if (other.GetComponentInParent<Car>() != _car ) {
            _triggersSensed.Add(other);
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.GetComponentInParent<Car>() != _car ) {
            _triggersSensed.Remove(other);
        }
    }

    public void OnSpawn(SpawnParameters parameters) {
        // Colliders are swapped only when both are assigned.
        if (parameters.GetParameter<ObstacleSensorShorteningSpawnParameter>() != null && _defaultCollider != null && _cortageCollider != null) {
            _defaultCollider.enabled = false;
            _cortageCollider.enabled = true;
        }
    }
}

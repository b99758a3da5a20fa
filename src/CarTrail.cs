/*
 * Keeps this object at the local z offset from the parent car that was measured in Awake,
 * reapplying it each physics step so it follows the car's x and y too.
 */
using UnityEngine;

public class CarTrail : MonoBehaviour {

    [SerializeField] private Transform _parentCar;

    private float _attachLength;

    private void Awake() {
        _attachLength = transform.localPosition.z - _parentCar.localPosition.z;
    }

    private void FixedUpdate() {
        transform.localPosition = _parentCar.transform.localPosition + Vector3.forward * _attachLength;
    }
}

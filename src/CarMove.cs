/*
 * Moves the car forward each physics step at a speed kept within [0, MaxSpeed], beginning at the
 * serialized start speed. A speed multiplier spawn parameter scales both the current speed and the
 * maximum.
 */
using UnityEngine;

public class CarMove : MonoBehaviour, ISpawnParametersReciever {

    [SerializeField] private float _maxSpeed = 20;
    [SerializeField] private float _startSpeed = 10;

    private float _speed;
    private Car _car;

    public float Speed {
        get {
            return _speed;
        }
        set {
            _speed = Mathf.Clamp(value, 0, _maxSpeed);
        }
    }

    public float MaxSpeed {
        get {
            return _maxSpeed;
        }
        set {
            _maxSpeed = value;
            // Lowering the cap also pulls the current speed down to it.
            _speed = Mathf.Clamp(_speed, 0, _maxSpeed);
        }
    }

    private void Awake() {
        _car = GetComponentInParent<Car>();
        Speed = _startSpeed;
    }

    private void FixedUpdate() {
        // Moves along the parent Car's forward direction in world space.
        transform.Translate(_car.transform.forward * _speed * Time.deltaTime, Space.World);
    }

    public void OnSpawn(SpawnParameters parameters) {
        var speedMult = parameters.GetParameter<SpeedMultiplierSpawnParameter>();
        if (speedMult != null) {
            // Writes the field directly, bypassing the clamp: a multiplier of 2 on speed 10 and
            // max 20 gives 20 and 40.
            _speed *= speedMult.Multiplier;
            _maxSpeed *= speedMult.Multiplier;
        }
    }
}

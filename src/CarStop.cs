/*
 * Drives CarMove's speed from a set of stop triggers every frame. While any trigger reports
 * ShouldStop, the car brakes toward 0 at the deceleration rate. Otherwise it is raised to at least
 * the fast-forward speed and then accelerates toward MaxSpeed. Triggers are serialized as
 * MonoBehaviours and cast to IStopTrigger in Awake. IsAccelerating and IsDecelerating are reset
 * each frame and show which branch changed the speed. Spawn speed multipliers scale acceleration
 * linearly and deceleration by the square.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(CarMove))]
public class CarStop : MonoBehaviour , ISpawnParametersReciever {

    [SerializeField]
    private float _fastForwardSpeed = 8;
    [SerializeField]
    private float _acceleration = 5;
    [SerializeField]
    private float _deceleration = 30;
    [SerializeField]
    private MonoBehaviour StopTrigger;
    [SerializeField]
    private MonoBehaviour[] StopTriggers;

    public float FastForwardSpeed {
        get {
            return _fastForwardSpeed;
        }
        set {
            _fastForwardSpeed = value;
        }
    }

    public float Acceleration {
        get {
            return _acceleration;
        }
        set {
            _acceleration = value;
        }
    }

    public float Deceleration {
        get {
            return _deceleration;
        }
        set {
            _deceleration = value;
        }
    }

    public bool IsAccelerating { get; private set; }
    public bool IsDecelerating { get; private set; }

    private CarMove _carMove;

    private bool _stop;
    private IStopTrigger _stopTrigger;
    private IStopTrigger[] _stopTriggers;

    private void Awake() {
        _carMove = GetComponent<CarMove>();
        // `as` yields null when the component does not implement IStopTrigger.
        _stopTrigger = StopTrigger as IStopTrigger;
        _stopTriggers = new IStopTrigger[StopTriggers.Length];
        for (int i = 0; i < StopTriggers.Length; i++) {
            var mb = StopTriggers[i];
            if( mb == null ) {
                // Logs the owning car's name for an empty slot.
                Debug.Log(GetComponentInParent<Car>().name);
            }
            _stopTriggers[i] = mb as IStopTrigger;
        }
    }

    private void Update() {
        IsAccelerating = false;
        IsDecelerating = false;

        if (_stopTriggers.Any(t => t.ShouldStop) || _stopTrigger.ShouldStop) {
            _stop = true;
        } else {
            _stop = false;
            // On release, speed jumps straight to the fast-forward speed, for example from 0 to 8,
            // before gradual acceleration takes over.
            FastStart();
        }
        if (_stop) {
            Decelerate();
        } else {
            Accelerate();
        }
    }

    private void FastStart() {
        if (_carMove.Speed < _fastForwardSpeed) {
            _carMove.Speed = _fastForwardSpeed;
        }
    }

    private void Accelerate() {
        if (_carMove.Speed < _carMove.MaxSpeed) {
            IsAccelerating = true;
            // CarMove's setter clamps the result, so overshooting MaxSpeed or dropping below 0 is
            // cut off.
            _carMove.Speed += _acceleration * Time.deltaTime;
        }
    }

    private void Decelerate() {
        if (_carMove.Speed > 0) {
            IsDecelerating = true;
            _carMove.Speed -= _deceleration * Time.deltaTime;
        }
    }

    public void OnSpawn(SpawnParameters parameters) {
        var speedMult = parameters.GetParameter<SpeedMultiplierSpawnParameter>();
        if (speedMult != null) {
            _acceleration *= speedMult.Multiplier;
            // With a multiplier of 2, speed doubles and deceleration quadruples, so the stopping
            // distance v²/(2·deceleration) stays the same.
            _deceleration *= speedMult.Multiplier * speedMult.Multiplier;
        }
    }
}

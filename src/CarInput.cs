/*
 * Turns pointer gestures into one-frame flags for steering, stopping and restarting, and exposes
 * the held stop as an IStopTrigger. Update clears every flag and, once the game has started,
 * advances the UpdateInput enumerator by one step by hand, without StartCoroutine. During a press,
 * the pointer is tracked on the ground plane with camera travel along z taken out. A sideways
 * swipe steers, and a press held 0.1 s without steering stops the car until release. FixedUpdate
 * separately zeroes the rigidbody's roll.
 */
using System.Collections;
using UnityEngine;

public class CarInput : MonoBehaviour , IStopTrigger {
    [SerializeField]
    private bool _useClampAngle = true;

    public bool IsSteerRight { get; private set; }
    public bool IsSteerLeft { get; private set; }

    public bool IsStartCar { get; private set; }
    public bool IsStopCar { get; private set; }

    public float MoveWhenStop { get; private set; }


    public bool ShouldStop { get { return _stopping; } }

    private float _tapTime;
    private bool _steering;
    private bool _stopping;
    private float _cameraWhenTapPosition;

    private IEnumerator _updateInput;

    private void Start() {    
        // Each `yield return null` in UpdateInput ends one frame's step, because Update calls
        // MoveNext once per frame.
        _updateInput = UpdateInput();
    }    

    private void Update() {
        IsSteerRight = false;
        IsSteerLeft = false;
        IsStartCar = false;
        IsStopCar = false;
        MoveWhenStop = 0;

        if (GameStateEvents.Instance.IsGameStarted) {
            _updateInput.MoveNext();
        }

    }

    private void FixedUpdate() {
        // Zeroes the roll (z rotation) only when the Blackboard flag allows it, keeping pitch and
        // yaw.
        if (_useClampAngle && GetComponent<Blackboard>().GetValue<bool>("CanClampAngle"))
        {

            Quaternion rot = GetComponent<Rigidbody>().rotation;
            GetComponent<Rigidbody>().rotation = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, 0);

        }
    }

    private IEnumerator UpdateInput() {
        // Built with 5 and reset on each new press; its Average decides whether the motion is a
        // swipe.
        var averageDeltaX = new FloatAverage(5);
        while (true) {
            if (Input.GetMouseButtonDown(0)) {
                _cameraWhenTapPosition = Camera.main.transform.position.z;
                _tapTime = Time.realtimeSinceStartup;
                averageDeltaX.Reset();
                var prevPosition = MouseWorldPosition();
                while (Input.GetMouseButton(0)) {
                    var elapsedTime = Time.realtimeSinceStartup - _tapTime;
                    var cameraShift = Camera.main.transform.position.z - _cameraWhenTapPosition;
                    // Subtracts camera travel since the tap, so a pointer held still over a moving
                    // view reads as no movement; for example, if the camera moved 3 along z, the
                    // ground point is shifted back 3 in y.
                    var curPosition = MouseWorldPosition() - Vector2.up * cameraShift;
                    var deltaPosition = curPosition - prevPosition;
                    averageDeltaX.AddValue(deltaPosition.x);
                    // The threshold is in world units of averaged x movement per frame.
                    var isSwipe = Mathf.Abs(averageDeltaX.Average) > 0.5f;
                    if (isSwipe && !_steering) {
                        _steering = true;
                        // Steering fires once per press, and _steering then blocks both another
                        // steer and a stop until release.
                        Steer(Mathf.Sign(averageDeltaX.Average));
                    }
                    if (elapsedTime >= 0.1f && !_steering && !_stopping) {
                        _stopping = true;
                        StopCar();
                    }
                    // The per-frame forward/back drag while held; Update resets it to 0 before
                    // each step.
                    MoveWhenStop = deltaPosition.y;
                    prevPosition = curPosition;
                    yield return null;
                }
                // Releasing after a stop raises IsStartCar for that frame.
                if (_stopping) {
                    _stopping = false;
                    StartCar();
                }
                _steering = false;
            }
            yield return null;
        }
    }

    public Vector2 MouseWorldPosition(){
        var groundPlane = new Plane(Vector3.up, Vector3.zero);
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float distance;
        if( !groundPlane.Raycast(ray, out distance) ) {
            // Throws when the ray is parallel to the y = 0 plane or points away from it.
            throw new System.Exception("Strange camera orientation. Can't cast mouse to ground plane.");
        }
        var point = ray.GetPoint(distance);
        return new Vector2(point.x, point.z);
    }

    private void StartCar() {
        IsStartCar = true;
    }
    private void StopCar() {
        IsStopCar = true;
    }
    private void Steer(float sign) {
        if (sign > 0) {
            IsSteerRight = true;
        } else {
            IsSteerLeft = true;
        }
    }
}

/*
 * A horizontal swipe selector for the garage. Dragging pans the camera along the car row; on
 * release, the camera coasts with decaying velocity and then snaps to the nearest car. UpdateMouse
 * is a coroutine that polls the mouse. A press stops MoveToTarget, each held frame moves the
 * camera by the pointer's world-space delta, and release restarts MoveToTarget. LateUpdate
 * recomputes the selected car while the camera moves freely and clamps the camera to the row, and
 * OnCurrentCarChanged fires when the index changes. Active gates whether drags start or continue.
 */
using System.Collections;
using UnityEngine;

public class GarageSelector : MonoBehaviour
{
    [SerializeField] private Camera Camera;
    [SerializeField] private GarageGenerator GarageGenerator;

    private float _prevMousePositionX;
    [SerializeField] private Vector3 CameraOffset = Vector3.zero;

    private float _velocity;
    /// <summary>
    /// Smooths the last five per-frame drag deltas into the release velocity.
    /// </summary>
    private FloatAverage _mouseDistanceAverage = new FloatAverage(5);
    /// <summary>
    /// While true, the selected car follows the camera. MoveToTarget clears it during the snap so
    /// the target cannot change mid-move.
    /// </summary>
    private bool _testingCarNum = true;

    public event System.Action<int> OnCurrentCarChanged;
    public int CurrentCarNum { get; private set; }

    public bool Active { get; set; }

    // Use this for initialization
    private void Start()
    {
        Active = true;
        StartCoroutine(UpdateMouse());
        Camera.transform.position = GarageGenerator.StartPoint.position + CameraOffset;
        // Started by name so that StopCoroutine("MoveToTarget") can stop it. With zero velocity it
        // goes straight to the snap, and the camera is already on car 0.
        StartCoroutine("MoveToTarget");
    }
    // Update is called once per frame
    private void LateUpdate()
    {
        TestCurrentCar();
        KeepInBounds();
    }

    private void KeepInBounds()
    {
        // These bounds compare absolute x against 0, so they line up with the row ends only when
        // StartPoint sits at x = 0.
        if (CurrentCameraPosition() > 0)
        {
            Camera.transform.position = GarageGenerator.StartPoint.position + CameraOffset;
        }

        // Cars extend toward negative x. For example, with 6 cars and a width of 4, minValue is
        // -20, the last car's offset.
        float minValue = -GarageGenerator.SegmentWidth*(GarageGenerator.CarsList.Cars.Length - 1);
        if (CurrentCameraPosition() < minValue)
        {
            Camera.transform.position = GarageGenerator.StartPoint.position + Vector3.right*minValue + CameraOffset; 
        }
    }

    private IEnumerator UpdateMouse()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0) && Active)
            {                
                StopMoveToTarget();
                StartDrag();

                // Runs once per frame until the button is released or Active turns false, then
                // hands over to coasting.
                while (!Input.GetMouseButtonUp(0) && Active)
                {
                    Drag();
                    yield return null;
                }

                StartMoveToTaget();
            }

            yield return null;
        }
    }

    private void Drag()
    {
        // The camera moves opposite to the pointer, so the row appears to follow the finger. The
        // pointer is sampled again after the move because ScreenToWorldPoint depends on the camera
        // that just moved.
        float mouseDistance = MouseWorldPositionX() - _prevMousePositionX;
        _mouseDistanceAverage.AddValue(mouseDistance);
        // The average per-frame delta times 100 becomes the coasting speed, which MoveToTarget
        // scales by deltaTime.
        _velocity = _mouseDistanceAverage.Average*100;
        Camera.transform.Translate(Vector3.left*mouseDistance, Space.World);
        _prevMousePositionX = MouseWorldPositionX();
    }

    private void StartDrag()
    {
        _testingCarNum = true;
        _mouseDistanceAverage.Reset();
        _velocity = 0;
        _prevMousePositionX = MouseWorldPositionX();
    }

    private void StartMoveToTaget()
    {
        StartCoroutine("MoveToTarget");
    }

    private void StopMoveToTarget()
    {
        StopCoroutine("MoveToTarget");
    }

    private IEnumerator MoveToTarget()
    {
        // Coasting: velocity decays by 5% each frame until it drops below 1. Starting from 50,
        // that takes about 77 frames.
        while (Mathf.Abs(_velocity) > 1)
        {
            _velocity *= 0.95f;
            Camera.transform.Translate(Vector3.left*_velocity*Time.deltaTime, Space.World);
            yield return null;
        }

        _testingCarNum = false;
        // Snaps at 5 units per second until the camera is within 0.1 of the selected car's x.
        while (Mathf.Abs(CurrentCarPosition() - CurrentCameraPosition()) > 0.1)
        {
            Camera.transform.position = Vector3.MoveTowards(Camera.transform.position,
                GarageGenerator.StartPoint.position + Vector3.left*CurrentCarNum*GarageGenerator.SegmentWidth + CameraOffset, 5f*Time.deltaTime);
            yield return null;
        }
    }

    private float CurrentCarPosition()
    {
        float position = GarageGenerator.StartPoint.position.x - CurrentCarNum*GarageGenerator.SegmentWidth;

        return position;
    }

    private float CurrentCameraPosition()
    {
        return (Camera.transform.position - CameraOffset).x;
    }

    private void TestCurrentCar()
    {
        if (_testingCarNum == false)
            return;
        
        float diffBetweenCarAndCamera = CurrentCameraPosition() - GarageGenerator.StartPoint.position.x;
        float camerasCarNumInRange = diffBetweenCarAndCamera/GarageGenerator.SegmentWidth;

        // Rounds to the nearest segment and negates because cars lie leftward. Example with width
        // 4: a camera 5.2 left of StartPoint gives -1.3, then floor(-0.8) = -1, which selects car
        // 1.
        int newCurrentCar = -Mathf.FloorToInt(camerasCarNumInRange + 0.5f);
        // Clamping means overshooting either end still selects a valid index.
        newCurrentCar = Mathf.Clamp(newCurrentCar, 0, GarageGenerator.CarsList.Cars.Length - 1);
        if (newCurrentCar != CurrentCarNum)
        {
            CurrentCarNum = newCurrentCar;

            if (OnCurrentCarChanged != null)
                OnCurrentCarChanged(CurrentCarNum);
        }
    }

    private float MouseWorldPositionX()
    {
        return Camera.ScreenToWorldPoint(Input.mousePosition).x;
    }
}

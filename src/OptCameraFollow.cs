/*
 * Moves an orthographic camera along the road's z axis behind the main car. Each LateUpdate
 * advances a road position at a base speed and pulls it toward the car when the car is ahead. It
 * fires game over when the car's logic position lags too far behind. The camera is then placed and
 * rotated from the portrait or landscape parameters, plus random shake. On game over, movement
 * stops and a coroutine widens the view and turns the camera toward the car.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class OptCameraFollow : MonoBehaviour
{
    /// <summary>
    /// One set of values per screen orientation. CurrentParameters picks landscape when the screen
    /// is wider than it is tall.
    /// </summary>
    [Serializable]
    public class CameraParameters
    {
        public Vector3 Offset;
        public Vector3 Rotation;
        public float OrthographicSize;
        /// <summary>
        /// MaxGap scales the catch-up rate. GameOverDistance is how far the car may fall behind the
        /// road position.
        /// </summary>
        public float MaxGap;
        public float GameOverDistance;
    }

    public float HurryUpCameraSpeed;

    public float MaxShake;

    public CameraParameters PortraitParameters;
    public CameraParameters LandscapeParameters;

    public float ZoomDuration;
    public float ZoomShift;

    public static OptCameraFollow Instance { get; private set; }

    public float RoadPosition { get; set; }

    public float ShakeAmount { get; set; }

    public CameraParameters CurrentParameters
    {
        get { return Screen.width > Screen.height ? LandscapeParameters : PortraitParameters; }
    }


    /// <summary>
    /// Extra orthographic size, raised from 0 to ZoomShift by ZoomIn after game over.
    /// </summary>
    private float _currentZoomShift;

    private Camera _camera;

    private bool _stopRotation;
    private bool _stopMove;

    private void Start()
    {
        Instance = this;
        _camera = GetComponent<Camera>();
        RoadPosition = MainCar.Instance.CurrentPosition.z;
        _currentZoomShift = 0;
    }

    private void OnEnable()
    {
        GameStateEvents.Instance.GameOver += OnGameOver;
    }

    private void OnDisable()
    {
        GameStateEvents.Instance.GameOver -= OnGameOver;
    }

    private void OnGameOver(string reason)
    {
        _stopMove = true;
        StartCoroutine(ZoomIn());
    }

    IEnumerator ZoomIn()
    {
        float _startZoom = 0;
        float _endZoom = ZoomShift;
        float _timer = 0;

        // Stops LateUpdate from overwriting the rotation this loop steers toward the car.
        StopRotation();


        while (_timer < ZoomDuration)
        {
            _currentZoomShift = Mathf.Lerp(_startZoom, _endZoom, _timer / ZoomDuration);
            _timer += Time.deltaTime;

            if (MainCar.Instance != null)
            {
                Vector3 dir = (MainCar.Instance.CurrentPosition - transform.position).normalized;
                var perfect = Quaternion.LookRotation(dir, transform.up);
                var current = transform.rotation;

                // A small fixed factor turns the camera a little each frame instead of snapping it
                // to the car.
                transform.rotation = Quaternion.Lerp(current, perfect, 0.005f);
            }

            yield return null;
        }

    }

    private void LateUpdate()
    {
        if (!_stopMove)
        {
            var roadPosition = RoadPosition;
            bool dead = MainCar.Instance.GetComponent<Car>().IsCrashed;
            // The road position only creeps forward while the car is not crashed.
            if (!dead)
                roadPosition += HurryUpCameraSpeed * Time.deltaTime;

            float distance = MainCar.Instance.CurrentPosition.z - roadPosition;
            if (distance > 0)
            {
                // Catch-up step = distance * deltaTime * MaxSpeed / MaxGap. Example: distance 4,
                // dt 0.02, MaxSpeed 20 and MaxGap 8 move it 0.2 toward the car's logic z.
                roadPosition = Mathf.MoveTowards(roadPosition, MainCar.Instance.CurrentLogicPosition.z, distance * Time.deltaTime * (MainCar.Instance.MoveComponent.MaxSpeed / CurrentParameters.MaxGap));
            }
            RoadPosition = roadPosition;

            // Example: with GameOverDistance 5, a logic z 6 behind RoadPosition fires game over.
            // The handler sets _stopMove, which ends these checks.
            if (MainCar.Instance.CurrentLogicPosition.z - RoadPosition < -CurrentParameters.GameOverDistance)
            {
                GetComponent<AudioSource>().Play();
                GameStateEvents.Instance.FireGameOver("Camera");
            }
        }

        // Zoom, position and shake still apply after _stopMove, so the game-over zoom and any
        // shake remain visible.
        _camera.orthographicSize = CurrentParameters.OrthographicSize + _currentZoomShift;

        transform.position = Vector3.forward * RoadPosition + CurrentParameters.Offset + Shake();

        if (!_stopRotation)
        {
            transform.eulerAngles = CurrentParameters.Rotation;
        }
    }

    private Vector3 Shake()
    {
        // Each axis gets a random offset between 0 and ShakeAmount, so shake only pushes in the
        // positive direction.
        return new Vector3(UnityEngine.Random.Range(0, ShakeAmount), UnityEngine.Random.Range(0, ShakeAmount), UnityEngine.Random.Range(0, ShakeAmount));
    }

    public void StopRotation()
    {
        _stopRotation = true;
    }

    public void StartShake(float shakePower, float duration)
    {
        // Tweens ShakeAmount from shakePower down to 0 over the given duration.
        DOTween.To(() => ShakeAmount, value => ShakeAmount = value, 0, duration).ChangeStartValue(shakePower);
    }


}

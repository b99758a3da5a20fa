/*
 * Tilts the player's car model. It pitches forward while braking and levels at half rate
 * otherwise. On each steering start, it rolls the model toward the steer side and back while
 * turning the front wheels to 45 degrees and back, each half taking half the steer time.
 */
using DG.Tweening;
using UnityEngine;

public class MainCarView : MonoBehaviour
{
    [SerializeField] private CarStop _carStop;
    [SerializeField] private CarSteer _carSteer;
    [SerializeField] private Transform[] FrontWheels;

    private float _stopRotation;
    private float _steerRotation;
    private float _tiltRotation;

    [SerializeField] private float _maxNodRotation = 2.5f;
    [SerializeField] private float _nodTime = 0.15f;

    [SerializeField] private float SteerTilt = 10;

    private void Awake()
    {
        _carSteer.SteeringStarted += Steer;
    }

    private void OnDestroy()
    {
        _carSteer.SteeringStarted -= Steer;
    }

    private void LateUpdate()
    {
        UpdateStopRotation();
        
        transform.localRotation = Quaternion.Euler(_stopRotation, 0f, _tiltRotation);
    }

    private void UpdateStopRotation()
    {
        if(_carStop.IsDecelerating)
            _stopRotation = Mathf.Min(_maxNodRotation, _stopRotation + _maxNodRotation / _nodTime * Time.deltaTime);
        else
            _stopRotation = Mathf.Max(0f, _stopRotation - _maxNodRotation / _nodTime / 2f * Time.deltaTime);
    }

    private void Steer()
    {
        var currentSide = _carSteer.CurrentSide;
        var time = _carSteer.SteerTime;
        // A yoyo loop of two runs 0 to 1 and back, so the roll peaks at SteerTilt times the side
        // halfway through and returns to zero; the lambda reads CurrentSide on every update, not
        // the captured value.
        DOTween.To(f =>
            {
                _tiltRotation = SteerTilt * _carSteer.CurrentSide * f;
            }, 0, 1, time / 2)
            .SetLoops(2, LoopType.Yoyo);

        foreach (var wheel in FrontWheels)
        {
            wheel.DORotate(new Vector3(0, 45 * currentSide, 0), time / 2).SetRelative(false);
            wheel.DORotate(new Vector3(0, 0 * currentSide, 0), time / 2).SetRelative(false).SetDelay(time * 0.5f);
        }
    }
}

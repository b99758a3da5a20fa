/*
 * Pitches the enemy car's model to nod one way while braking and the other while accelerating,
 * capped at _maxNodRotation degrees, then eases back to level at half rate.
 */
using UnityEngine;

public class EnemyCarView : MonoBehaviour
{
    [SerializeField] private CarStop _carStop;

    private float _stopRotation;
    
    [SerializeField] private float _maxNodRotation = 2.5f;
    [SerializeField] private float _nodTime = 0.15f;

    private void Awake()
    {
    }

    private void LateUpdate()
    {
        UpdateStopRotation();

        transform.localRotation = Quaternion.Euler(_stopRotation, 0f, 0f);
    }

    private void UpdateStopRotation()
    {
        // The rate is _maxNodRotation over _nodTime per second: with 2.5 and 0.15 that is about
        // 16.7 degrees per second, so a full nod takes 0.15 seconds and the return 0.3.
        if(_carStop.IsDecelerating)
            _stopRotation = Mathf.Min(_maxNodRotation, _stopRotation + (_maxNodRotation / _nodTime) * Time.deltaTime);

        else if (_carStop.IsAccelerating)
            _stopRotation = Mathf.Max(-_maxNodRotation, _stopRotation - (_maxNodRotation / _nodTime) * Time.deltaTime);
        else if (_stopRotation > 0f)
            _stopRotation = Mathf.Max(0f, _stopRotation - (_maxNodRotation / _nodTime) / 2 * Time.deltaTime);
        else
            _stopRotation = Mathf.Min(0f, _stopRotation + (_maxNodRotation / _nodTime) / 2 * Time.deltaTime);
    }
}

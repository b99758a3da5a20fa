/*
 * On CarInput's steer flags, moves the object between lanes at x = -1.5 and x = 1.5 and plays a
 * short yaw tilt. CurrentSide starts at 1 (right). A steer is ignored while one is running or when
 * it targets the current side.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CarSteer : MonoBehaviour {

    [SerializeField]
    private float _steerTime = 0.3f;

    private CarInput _carInput;

    public int CurrentSide { get; private set; }
    public bool IsSteering { get; private set; }

    public float SteerTime {
        get {
            return _steerTime;
        }
    }

    public event System.Action SteeringStarted = delegate {};
    
    private void Awake() {
        _carInput = GetComponent<CarInput>();
        CurrentSide = 1;
    }

    private void Update() {
        if (_carInput.IsSteerLeft) {
            Steer(-1);
        }
        if (_carInput.IsSteerRight) {
            Steer(1);
        }
    }

    public void Steer(int direction) {
        if (direction == CurrentSide) {
            return;
        }
        if (IsSteering) {
            return;            
        }
        IsSteering = true;
        CurrentSide = direction;
        // The lane move starts after a fifth of the steer time, and IsSteering clears on
        // completion; fixed-update timing keeps the tweens in step with physics.
        transform.DOMoveX(1.5f * direction, _steerTime).SetDelay(_steerTime / 5).OnComplete(() => IsSteering = false).SetUpdate(UpdateType.Fixed);
        // Plays two yoyo loops of half the steer time each, so the yaw rises to 20 degrees toward
        // the new side and returns to 0.
        DOTween.To(SetSteerRotation, 0, 1, _steerTime / 2).SetLoops(2, LoopType.Yoyo).SetUpdate(UpdateType.Fixed);
        SteeringStarted();
    }

    private void SetSteerRotation(float t){
        transform.SetYRotation(20 * CurrentSide * t);
    }    
}

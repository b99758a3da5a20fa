/*
 * Drives the car forward. Each successful run sets every wheel's motor torque to the blackboard
 * speed, releases the brakes, straightens the steering, resets forward friction stiffness and
 * pushes the body forward at StartPower. Pool hooks clear the stop flag on Init and remove any
 * StopAtCrossroad component on Deinit.
 */
using System.Collections.Generic;
using UnityEngine;

public class WheelTorque : Action, PoolObjectInitializer
{
    public string SpeedValueName = "Speed";

    public List<WheelCollider> wheels;
    public bool CarStoped = false;
    public float StartPower = 5;


    private float _speed;
    private Rigidbody _body;

    protected override void Awake() {
        base.Awake();
        
        // The speed is read only once, here, so later blackboard changes to it do not reach the
        // wheels.
        _speed = blackboard.GetValue<float>(SpeedValueName);
        _body = GetComponent<Rigidbody>();
    }

    public void Init() {
        CarStoped = false;
    }

    public void Deinit() {
        var stop = GetComponent<StopAtCrossroad>();
        if (stop != null) {
            Destroy(stop);
        }
    }

    public override ActionResult Process()
    {
        if (wheels == null || wheels.Count == 0) {
            return ActionResult.Fail;
        }

        if (CarStoped) {
            return ActionResult.Fail;
        }

        foreach (WheelCollider wheel in wheels)
        {
            wheel.motorTorque = _speed;
            wheel.brakeTorque = 0;
            wheel.steerAngle = 0;

            var wheelFriction = wheel.forwardFriction;
            wheelFriction.stiffness = 1f;
            wheel.forwardFriction = wheelFriction;
        }

        _body.velocity = transform.forward * StartPower;

        var sounds = GetComponent<MainCarSounds>();
        if (sounds != null) {
            sounds.PlaySpeedUp();
        }

        return ActionResult.Success;
    }
}

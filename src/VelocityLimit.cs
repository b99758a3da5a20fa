/*
 * Caps the rigidbody's speed at VelocityClamp each time it runs, keeping its direction. Deinit
 * restores the clamp value read in Awake so that pooled reuse starts fresh.
 */
using UnityEngine;


public class VelocityLimit : Action, PoolObjectInitializer {
    public float VelocityClamp;
    private Rigidbody _body;
    private float _clamp;

    protected override void Awake() {
        base.Awake();
        _clamp = VelocityClamp;
        _body = GetComponent<Rigidbody>();
    }

    public void Init() {

    }

    public void Deinit() {
        VelocityClamp = _clamp;
    }

    public override ActionResult Process() {
        if (_body == null) {
            return ActionResult.Fail;
        }

        Vector3 curVelocity = _body.velocity;
        float speed = curVelocity.magnitude;

        // With a clamp of 10, a velocity of (12,0,16), which has speed 20, is scaled to (6,0,8).
        if (speed > VelocityClamp) {
            _body.velocity = Vector3.ClampMagnitude(curVelocity, VelocityClamp);
        }

        return ActionResult.Success;
    }
}

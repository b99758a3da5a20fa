/*
 * On a crash, either flattens the car in place for a train hit or hands the body to physics. In
 * the physics case it moves the main collider tree to the DynamicCar layer, turns off kinematic
 * mode, seeds the body with the motion CarLogicBody recorded over the last step, and locks the
 * wheels with huge brake torque.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CarLogicBody))]
public class CarRigidBody : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private GameObject _mainCollider;

    /// <summary>
    /// When false, the body drops into physics without the inherited linear and angular motion.
    /// </summary>
    public bool ApplyVelocity = true;
    
    private CarLogicBody _logicBody;
    private Rigidbody _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _logicBody = GetComponent<CarLogicBody>();
    }
    
    public void Crash(CrashReason reason)
    {
        if (reason == CrashReason.TrainFlatten)
            TrainFlattenCrash();
        else
            DynamicCrash(reason);
    }

    private void DynamicCrash(CrashReason reason)
    {
        SetLayerRecursive(_mainCollider.transform, (int)SRLayers.DynamicCar);
        _rigidbody.isKinematic = false;

        if (ApplyVelocity)
        {
            var position = _logicBody.CurrentPosition;
            var prevPosition = _logicBody.PrevPosition;
            var positionDelta = position - prevPosition;
            // Distance over one fixed step gives velocity: 0.4 moved in a 0.02 step gives 20.
            // Applied as an impulse, the resulting speed change is this divided by the body's
            // mass.
            var velocity = positionDelta / Time.fixedDeltaTime;
            
            _rigidbody.AddForce(velocity, ForceMode.Impulse);

            var angularOffset = Vector3.zero;
            // Pit crashes add 0.05 radians of x rotation per step on top of the recorded turn.
            if (reason == CrashReason.Pit)
                angularOffset = new Vector3(0.05f, 0f, 0f);
            
            var rotaton = _logicBody.CurrentRotation;
            var prevRotaton = _logicBody.PrevRotation;
            var rotatonDelta = rotaton * Quaternion.Inverse(prevRotaton);
            var rotatonDeltaAngles = rotatonDelta.eulerAngles;
            // DeltaAngle maps eulerAngles from 0..360 into -180..180, so a reading of 350 becomes
            // -10 before conversion to radians.
            var rotatonDeltaRadians = new Vector3(Mathf.DeltaAngle(0f, rotatonDeltaAngles.x), Mathf.DeltaAngle(0f, rotatonDeltaAngles.y), Mathf.DeltaAngle(0f, rotatonDeltaAngles.z)) * Mathf.Deg2Rad;
            var angularVelocity = (rotatonDeltaRadians + angularOffset)/ Time.fixedDeltaTime;

            _rigidbody.angularVelocity = angularVelocity;
        }

        foreach(var wheelColider in _rigidbody.GetComponentsInChildren<WheelCollider>())
        {
            wheelColider.brakeTorque = 1e12f;
        }
    }

    private void TrainFlattenCrash()
    {
        var colliders = GetComponentsInChildren<Collider>();
        foreach (var col in colliders)
            col.enabled = false;

        // Keeps only yaw, squashes the height to 0.3 and snaps to y 0.05; after 0.6 seconds,
        // DOTween scales it to (1.1, 0.1, 1.1) over one second.
        transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
        transform.localScale = new Vector3(transform.localScale.x, 0.3f, transform.localScale.z);
        transform.DOScale(new Vector3(1.1f, 0.1f, 1.1f), 1f).SetDelay(0.6f);
        transform.position = new Vector3(transform.position.x, 0.05f, transform.position.z);
    }

    private void SetLayerRecursive(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        
        foreach(Transform child in root)
            SetLayerRecursive(child, layer);
    }
}

/*
 * Makes the car's physics body trail a separate logic transform by one physics step, recording the
 * previous and current pose so crash code can derive motion. It reports trigger hits on the chosen
 * layers as a car accident to the parent Car, and it stops following once crashed.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarLogicBody : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private Transform _carLogic;
    [SerializeField] private Collider[] _ignoreColliders;
    [SerializeField] private LayerMask _collideWith = int.MaxValue;
    
    private Rigidbody _rigidbody;

    public Vector3 PrevPosition { get; private set; }
    public Quaternion PrevRotation { get; private set; }
    
    public Vector3 CurrentPosition { get; private set; }
    public Quaternion CurrentRotation { get; private set; }
    
    public bool DisableCollisionTrigger { get; set; }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        
        PrevPosition = _rigidbody.position;
        PrevRotation = _rigidbody.rotation;

        CurrentPosition = _rigidbody.position;
        CurrentRotation = _rigidbody.rotation;
    }

    private void FixedUpdate()
    {
        // Moves to the pose sampled on the last step, then samples the new one; this one-step lag
        // keeps Prev and Current exactly one fixedDeltaTime apart.
        PrevPosition = CurrentPosition;
        PrevRotation = CurrentRotation;
        
        _rigidbody.MovePosition(PrevPosition);
        _rigidbody.MoveRotation(PrevRotation);

        CurrentPosition = _carLogic.position;
        CurrentRotation = _carLogic.rotation;
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (DisableCollisionTrigger)
            return;

        if (_ignoreColliders.Contains(other))
            return;

        if (_collideWith.Contains(other.gameObject.layer))
            GetComponentInParent<Car>().Crash(CrashReason.CarAccident);
    }

    public void Crash(CrashReason reason)
    {
        // Disabling stops FixedUpdate, so the body is no longer dragged to the logic pose and
        // physics can take over.
        enabled = false;
    }
}

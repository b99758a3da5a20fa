/*
 * Leaves trail-renderer skid marks under a wheel: before a crash, a trail follows while the car
 * brakes; after a crash, it follows whenever the wheel touches the ground. A trail ends by being
 * unparented and destroyed after its own trail time, so the mark fades in place.
 */
using UnityEngine;

public class OptSkidmark : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private CarStop _carStop;
    [SerializeField] private TrailRenderer SkidPrefab;
    private WheelCollider _parentWheel;
    private TrailRenderer _skid = null;

    private bool _crashed;

    private void Awake()
    {
        _parentWheel = GetComponentInParent<WheelCollider>();
    }

    private void Update()
    {
        // With no WheelCollider above this object, no marks are ever drawn.
        if (_parentWheel == null)
            return;

        if (!_crashed)
        {
            // With _carStop unassigned, no marks appear until after a crash.
            if (_carStop != null)
            {
                if (_carStop.IsDecelerating)
                {
                    if (_skid == null)
                        CreateSkid();
                }
                else
                {
                    if (_skid != null)
                        DetachSkid();
                }
            }
        }
        else
        {
            if (_parentWheel.isGrounded)
            {
                if(_skid == null)
                    CreateSkid();
            }
            else
            {
                if (_skid != null)
                    DetachSkid();
            }
        }
    }

    private void CreateSkid()
    {
        _skid = Instantiate(SkidPrefab, transform.position, Quaternion.identity);
        _skid.transform.parent = transform;
    }

    private void DetachSkid()
    {
        _skid.transform.parent = null;
        Destroy(_skid.gameObject, _skid.time);
        _skid = null;
    }

    public void Crash(CrashReason reason)
    {
        _crashed = true;
    }
}

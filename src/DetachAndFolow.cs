/*
 * Unparents this projector object at start, then tracks its former parent by hand. It keeps the
 * starting position offset and the yaw difference, but not the parent's pitch or roll. The
 * projector is switched off whenever the target is inactive in the hierarchy.
 */
using FastShadowReceiver;
using UnityEngine;

[RequireComponent(typeof(AutoProjector))]
public class DetachAndFolow : MonoBehaviour 
{
    private Transform _transform;
    private Transform _target;
    private AutoProjector _projector;
    private Vector3 _shift;
    private float _rShift;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _projector = GetComponent<AutoProjector>();
    }

	// Use this for initialization
	private void Start () 
	{
	    _target = _transform.parent;
	    _transform.parent = null;

	    // Both offsets are captured once in world space, before any movement.
	    _shift = _target.position - _transform.position;
	    _rShift = _target.eulerAngles.y - _transform.eulerAngles.y;
    }
	
	// Update is called once per frame
	private void Update () 
	{
        _projector.enabled = _target.gameObject.activeInHierarchy;

	    // The position offset is not rotated with the target, so turning the target leaves the
	    // follower at the same world-space shift.
	    _transform.position = _target.position - _shift;
	    var eulerAngles = _transform.eulerAngles;
	    _transform.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, _target.eulerAngles.y - _rShift, eulerAngles.z));
	}
}

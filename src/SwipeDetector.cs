/*
 * Turns a held touch into swipe events by comparing each step of world-space movement with the
 * four axis directions. TouchBeganImpl stores the start position, TouchHoldImpl measures the step
 * since the previous call and fires the matching direction event, and TouchEndImpl clears the
 * flags. Each direction fires at most once per touch. The generic event fires once, before the
 * first direction event or on a fast step matching no available direction.
 */
using UnityEngine;

/// <summary>Component fires event inside on swipe direction</summary>
public class SwipeDetector : TouchableComponent
{
	#region Fields
    /// <summary>Down angle in degrees for swipe &quot;Down&quot;</summary>
    public float SwipeDownAngle = 60;
    /// <summary>Up angle in degrees for swipe &quot;Up&quot;</summary>
    public float SwipeUpAngle = 60;
    /// <summary>Left angle in degrees for swipe &quot;Left&quot;</summary>
    public float SwipeLeftAngle = 60;
    /// <summary>Right angle in degrees for swipe &quot;Right&quot;</summary>
    public float SwipeRightAngle = 60;
    /// <summary>Minimal speed for swipe</summary>
    public float SwipeSpeed = 0.1f;
    /// <summary>Fired when swipe to any side</summary>
    public string SwipeAnyEvent = "Swipe";
    /// <summary>Fired when swipe down</summary>
    public string SwipeDownEvent = "Swipe Down";
    /// <summary>Fired when swipe up</summary>
    public string SwipeUpEvent = "Swipe Up";
    /// <summary>Fired when swipe left</summary>
    public string SwipeLeftEvent = "Swipe Left";
    /// <summary>Fired when swipe right</summary>
    public string SwipeRightEvent = "Swipe Right";

    private Vector3 _currentPos;
    /// <summary>
    /// A step matches a direction when its angle to that axis is within half the cone, so the
    /// default 60 accepts up to 30 degrees off the axis. These values are computed once in Awake,
    /// so later edits to the angle fields have no effect.
    /// </summary>
    private float _halfDownAng, _halfUpAng, _halfLeftAng, _halfRightAng;
    private bool _anyActivated, _downActivated, _upActivated, _leftActivated, _rightActivated;
	#endregion

	#region Methods
	protected override void Awake()
	{
		base.Awake();
        _halfDownAng = SwipeDownAngle * 0.5f;
        _halfUpAng = SwipeUpAngle * 0.5f;
        _halfLeftAng = SwipeLeftAngle * 0.5f;
        _halfRightAng = SwipeRightAngle * 0.5f;
	}

	protected override void TouchBeganImpl(Vector3 sPos, Vector3 wPos, int fingerId)
    {
        _currentPos = wPos;
    }

    protected override void TouchHoldImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        Vector3 delta = wPos - _currentPos;
        _currentPos = wPos;
        // SwipeSpeed is a distance per hold call, not per second. With 0.1, a step of (0,-0.05,0)
        // is ignored. Because the position was already updated, slow movement never adds up to a
        // swipe.
        if (delta.magnitude < SwipeSpeed)
        {
            return;
        }
        // Vector3.Angle returns 0 to 180 degrees, so a step of (0,-0.3,0) is 0 degrees from down
        // and fires Swipe Down. Checks run down, up, left, right, and the first unused match
        // returns.
        float ang = Vector3.Angle(delta, Vector3.down);
        if (ang <= _halfDownAng && !_downActivated)
        {
            if (!_anyActivated)
            {
                sendEvent(SwipeAnyEvent, new TouchEvent(this, wPos, sPos, fingerId));
                _anyActivated = true;
            }
            sendEvent(SwipeDownEvent, new TouchEvent(this, wPos, sPos, fingerId));
            _downActivated = true;
            return;
        }
        ang = Vector3.Angle(delta, Vector3.up);
        if (ang <= _halfUpAng && !_upActivated)
        {
            if (!_anyActivated)
            {
                sendEvent(SwipeAnyEvent, new TouchEvent(this, wPos, sPos, fingerId));
                _anyActivated = true;
            }
            sendEvent(SwipeUpEvent, new TouchEvent(this, wPos, sPos, fingerId));
            _upActivated = true;
            return;
        }
        ang = Vector3.Angle(delta, Vector3.left);
        if (ang <= _halfLeftAng && !_leftActivated)
        {
            if (!_anyActivated)
            {
                sendEvent(SwipeAnyEvent, new TouchEvent(this, wPos, sPos, fingerId));
                _anyActivated = true;
            }
            sendEvent(SwipeLeftEvent, new TouchEvent(this, wPos, sPos, fingerId));
            _leftActivated = true;
            return;
        }
        ang = Vector3.Angle(delta, Vector3.right);
        if (ang <= _halfRightAng && !_rightActivated)
        {
            if (!_anyActivated)
            {
                sendEvent(SwipeAnyEvent, new TouchEvent(this, wPos, sPos, fingerId));
                _anyActivated = true;
            }
            sendEvent(SwipeRightEvent, new TouchEvent(this, wPos, sPos, fingerId));
            _rightActivated = true;
            return;
        }
        // A fast step matching no unused direction, such as (0.3,0.3,0), which is 45 degrees from
        // both up and right, still fires the generic event.
        if (!_anyActivated)
        {
            sendEvent(SwipeAnyEvent, new TouchEvent(this, wPos, sPos, fingerId));
            _anyActivated = true;
        }
    }

    protected override void TouchEndImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        // Clearing the flags on release lets the next touch fire every event again.
        _anyActivated = false;
        _downActivated = false;
        _upActivated = false;
        _leftActivated = false;
        _rightActivated = false;
    }
	#endregion
}

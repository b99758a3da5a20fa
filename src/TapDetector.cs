using UnityEngine;

/// <summary>Class fires event after "Tap" was performed on attached object</summary>
public class TapDetector : TouchableComponent
{
	#region Fields
	/// <summary>Event that is fired, when tap detected</summary>
	public string TapEvent = "Tap";
    /// <summary>Time limit for Tap event detection in seconds.</summary>
    [Tooltip("Time limit for Tap event detection in seconds.")]
    public float MaxTapTime = 0.2f;
    /// <summary>Maximum radius in Unity units from start tap position.</summary>
    [Tooltip("Maximum radius in Unity units from start tap position.")]
    public float DistanceTapLimit = 0.5f;

    private Vector3 _startPos;
	#endregion

	#region Methods
    /// <summary>
    /// Only finger 0 is tracked here, although the base class also records other fingers.
    /// </summary>
    protected override void TouchBeganImpl(Vector3 sPos, Vector3 wPos, int fingerId)
    {
        if (fingerId != 0)
        {// first touch only
            return;
        }
        _startPos = wPos;
    }

    protected override void TouchEndImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        if (fingerId != 0)
        {// first touch only
            return;
        }
        // MaxTapTime is in seconds; a hold exactly equal to it still counts.
        if (time > MaxTapTime)
        {// too long
            return;
        }
        // Vector3 converts to Vector2 here, so z is ignored for the overlap test.
        if (!_collider.OverlapPoint(wPos))
        {// finger was released outside collider
            return;
        }
        // The distance is 3D, so a z difference also counts.
        if (Vector3.Distance(_startPos, wPos) > DistanceTapLimit)
        {// too far away from start position
            return;
        }
        // The event always reports finger 0.
        sendEvent(TapEvent, new TouchEvent(this, wPos, sPos, 0));
    }
	#endregion
}

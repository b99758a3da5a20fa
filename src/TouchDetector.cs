using UnityEngine;

/// <summary>Class fires events when user start/hold/end touch on the object</summary>
public class TouchDetector : TouchableComponent
{
	#region Fields
	/// <summary>Event that is fired, when start touch detected</summary>
	public string StartTouchEvent = "Start Touch";
    /// <summary>Event that is fired, when hold detected</summary>
    public string HoldTouchEvent = "Hold Touch";
    /// <summary>Event that is fired, when end touch detected</summary>
    public string EndTouchEvent = "End Touch";
	#endregion

	#region Methods
    /// <summary>
    /// Fires for every finger that begins on this object, each event carrying its finger id.
    /// </summary>
    protected override void TouchBeganImpl(Vector3 sPos, Vector3 wPos, int fingerId)
    {
        sendEvent(StartTouchEvent, new TouchEvent(this, wPos, sPos, fingerId));
    }

    /// <summary>
    /// Fires on every hold call, so receivers get a stream while the finger stays down.
    /// </summary>
    protected override void TouchHoldImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        sendEvent(HoldTouchEvent, new TouchEvent(this, wPos, sPos, fingerId));
    }

    /// <summary>
    /// Only reached for fingers whose begin this component recorded.
    /// </summary>
    protected override void TouchEndImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        sendEvent(EndTouchEvent, new TouchEvent(this, wPos, sPos, fingerId));
    }
	#endregion
}

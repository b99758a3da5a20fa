/*
 * Sends TapEvent once when finger 0 has been held for at least TapTime seconds over this object's
 * collider, without moving farther than DistanceTapLimit from where it started; lifting a finger
 * re-arms it.
 */
using UnityEngine;

public class LongTapDetector : TouchableComponent {
	[Tooltip ("Time for Long Tap event detection in seconds.")]
	public float TapTime = 2.0f;
	[Tooltip ("Maximum radius in Unity units from start tap position.")]
	public float DistanceTapLimit = 0.5f;
	public string TapEvent = "Long Tap";
	private Vector3 _startPos;
	/// <summary>
	/// Set after the event fires so a continuing hold does not resend it; cleared on any touch end,
	/// whatever the finger.
	/// </summary>
	private bool _activated = false;

	protected override void TouchBeganImpl (Vector3 sPos, Vector3 wPos, int fingerId) {
		if (fingerId == 0)
			_startPos = wPos;
	}

	protected override void TouchHoldImpl (Vector3 sPos, Vector3 wPos, int fingerId, float time) {
		// With the defaults, a hold at 2.1 seconds that has moved 0.3 units and is still over the
		// collider fires; one that has moved 0.6 units does not.
		if (!_activated && fingerId == 0 && time >= TapTime && _collider.OverlapPoint (wPos) && Vector3.Distance (_startPos, wPos) <= DistanceTapLimit) {
			sendEvent(TapEvent, new TouchEvent(this, wPos, sPos, fingerId));
			_activated = true;
		}
	}

	protected override void TouchEndImpl (Vector3 sPos, Vector3 wPos, int fingerId, float time) {
		_activated = false;
	}
}

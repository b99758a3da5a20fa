/*
 * Succeeds once the object has moved Length from its start, or, with useLowerBound, has dropped
 * below lowerBound in y. Init resets the start for pooled reuse.
 */
using UnityEngine;

public class IfLengthOver : Action, PoolObjectInitializer {
	public float Length;
	Vector3 _startPos;
	public bool useLowerBound = true;
	public float lowerBound = -2.5f;

	protected override void Awake() {
		base.Awake();
		_startPos = transform.position;
	}
	
	public void Init() {
		_startPos = transform.position;
	}
	public void Deinit() {
	}

	public override ActionResult Process() {
		float metrs = (_startPos - transform.position).magnitude;
		if(metrs >= Length || (useLowerBound && transform.position.y < lowerBound))
		{
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

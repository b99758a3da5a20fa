/*
 * Succeeds while Unity reports the renderer invisible to all cameras, tracked through the
 * OnBecameVisible and OnBecameInvisible callbacks. The object starts out as visible.
 */
using UnityEngine;

public class IfObjectOutOfCameraFrustrum : Action {
	private bool _visible = true;

	public override ActionResult Process() {
		if(_visible) {
			return ActionResult.Fail;
		}
		Debug.Log("IfObjectOutOfCameraFrustrum returns success");
		return ActionResult.Success;
	}
	
	void OnBecameVisible() {
		_visible = true;
	}
	
	void OnBecameInvisible() {
		_visible = false;
	}
}

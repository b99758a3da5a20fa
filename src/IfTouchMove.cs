/*
 * Succeeds on a press or hold of the primary mouse button. While the button is held, it writes the
 * horizontal movement since the previous call to blackboard Direction.
 */
using UnityEngine;

public class IfTouchMove : Action {
	float _current;
	
	public override ActionResult Process() {
		if(Input.GetMouseButtonDown(0)) {
			_current = Input.mousePosition.x;
			return ActionResult.Success;
		}
		if(Input.GetMouseButton(0)) {
			float delta = Input.mousePosition.x - _current;
			blackboard.SetValue<float>("Direction", delta);
			_current = Input.mousePosition.x;
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

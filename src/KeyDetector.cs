/*
 * Succeeds while the key stored as blackboard Key is held down.
 */
using UnityEngine;

public class KeyDetector : Action {	
	public override ActionResult Process() {
		KeyCode key = blackboard.GetValue<KeyCode>("Key");
		if(Input.GetKey(key)) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

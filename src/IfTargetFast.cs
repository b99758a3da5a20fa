/*
 * Succeeds while the player's rigidbody moves forward along z faster than Threshold. The rigidbody
 * is looked up on first use, and the check fails until the player exists.
 */
using UnityEngine;

public class IfTargetFast : Action {
	Rigidbody _body;

	public float Threshold                 = 0.1f;

	void Init() {
		var actor = Player.Instance;
		if(actor == null) {
			return;
		}
		_body = actor.GetComponent<Rigidbody>();
	}
	
	public override ActionResult Process() {
		if(_body == null) {
			Init();
			if(_body == null) {
				return ActionResult.Fail;
			}
		}
		float zSpeed = _body.velocity.z;
		if(zSpeed > Threshold) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

/*
 * Succeeds after a root-level collider with one of Tags leaves the trigger. With Once set, the
 * latch clears after one success.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfEndTriggerWith : Action {
	public List<string> Tags;
	public bool Once;
	Collider _collide = null;
		
	public override ActionResult Process() {
		if(_collide != null) {
			if(Once) {
				_collide = null;
			}
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}

	void OnTriggerExit(Collider collider){
		if (collider.transform.parent != null) return;
		// Only the first matching exit is kept until the latch clears.
		if(_collide != null) {
			return;
		}
		foreach(var tag in Tags) {
			if(collider.gameObject.tag == tag) {
				_collide = collider;
				break;
			}
		}
	}
}

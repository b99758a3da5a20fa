/*
 * Latches the first collision with a tagged, non-excluded object. It stores the relative velocity
 * and contacts on the blackboard and frees the rigidbody's constraints. Process then succeeds
 * until the component is enabled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfCollideWith : Action {
	public List<string> Tags;
	public List<GameObject> Exclude;
	private bool _collide;
	Rigidbody _body;
	
	protected override void Awake() {
		base.Awake();
		_body = GetComponent<Rigidbody>();
	}

	void OnEnable() {
		_collide = false;
	}
	
	public override ActionResult Process() {
		if(_collide) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}

	void OnCollisionEnter(Collision collision){
		if(_collide){return;}
		foreach(var excluded in Exclude) {
			if(collision.gameObject == excluded) {
				return;
			}
		}
		foreach(var tag in Tags) {
			// Because the assignment happens inside the loop, only a matching tag leaves _collide
			// true.
			_collide = (collision.gameObject.tag == tag);
			if(_collide) {
				blackboard.SetValue<Vector3>("CollisionVelocity", collision.relativeVelocity);
				blackboard.SetValue<ContactPoint[]>("Contacts", collision.contacts);
				_body.constraints = RigidbodyConstraints.None;
				break;
			}
		}
    }
}

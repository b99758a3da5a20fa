/*
 * Tracks one tagged collider inside the trigger. It runs FireStartBrake on entry and FireEndBrake
 * on exit or when that object becomes inactive. Process itself always fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfTriggerStayWith : Action {
	public List<string> Tags;
	FireStartBrake _fireStart;
	FireEndBrake _fireEnd;
	Collider _collider = null;
	
	protected override void Awake() {
		base.Awake();

		_fireStart = GetComponent<FireStartBrake>();
		_fireEnd = GetComponent<FireEndBrake>();
	}

	void OnEnable() {
		_collider = null;
	}

	void Update() {
		// Handles the tracked object being deactivated while it is still inside the trigger.
		if(_collider != null && !_collider.gameObject.activeInHierarchy) {
			_collider = null;
			_fireEnd.Process();
		}
	}
		
	public override ActionResult Process() {
		return ActionResult.Fail;
	}
	
	void OnTriggerEnter(Collider collider){
		if(_collider == null && Tags.Contains(collider.tag)) {
			_collider = collider;
			_fireStart.Process();
		}
	}

	void OnTriggerExit(Collider collider){
		if(_collider == collider) {
			_collider = null;
			_fireEnd.Process();
		}
	}
}

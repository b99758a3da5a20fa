/*
 * Brakes every assigned wheel. When no collision contacts are on the blackboard, it also plays the
 * slowdown sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrakeWheelTorque : Action {
	public List<WheelCollider> wheels;
	public float BrakePower            = 1f;

	public override ActionResult Process() {
		if(wheels == null || wheels.Count == 0) {
			return ActionResult.Fail;
		}
		foreach (var wheel in wheels) {
			if(wheel == null) continue;
			// Brake torque scales with BrakePower, so 1 gives 1000. The same value becomes the
			// forward friction stiffness.
			wheel.brakeTorque = 1000 * BrakePower;
			wheel.motorTorque = 0;
			var friction = wheel.forwardFriction;
			friction.stiffness = BrakePower;
			wheel.forwardFriction = friction;
		}
		object contacts = blackboard.GetValue<object>("Contacts");
		var sound = GetComponent<MainCarSounds>();
		if(sound != null && contacts == null){
			sound.PlaySlowDown();
		}
		return ActionResult.Success;
	}
}

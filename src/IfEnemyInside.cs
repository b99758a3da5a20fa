/*
 * Succeeds while the assigned Sensor trigger reports an object inside. It fails when no Sensor is
 * set.
 */
using UnityEngine;

public class IfEnemyInside : Action {
	public Trigger Sensor;

	public override ActionResult Process() {
		if(Sensor == null) {
			return ActionResult.Fail;
		}
		if(Sensor.IsObjectInside()) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

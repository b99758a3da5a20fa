/*
 * Sends OnEndBrake to this object's IEndBrakeHandler components, then reports success.
 */
using UnityEngine.EventSystems;

public class FireEndBrake : Action {
	public override ActionResult Process() {
		ExecuteEvents.Execute<IEndBrakeHandler>(gameObject, null, (h, d) => h.OnEndBrake());
		return ActionResult.Success;
	}
}

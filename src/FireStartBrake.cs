/*
 * Sends OnStartBrake to this object's IStartBrakeHandler components, then reports success.
 */
using UnityEngine.EventSystems;

public class FireStartBrake : Action {
	public override ActionResult Process() {
		ExecuteEvents.Execute<IStartBrakeHandler>(gameObject, null, (h, d) => h.OnStartBrake());
		return ActionResult.Success;
	}
}

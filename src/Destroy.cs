/*
 * Destroys this action's own game object and reports success.
 */
using UnityEngine;

public class Destroy : Action {
	public override ActionResult Process() {
		UnityEngine.Object.Destroy(gameObject);
		return ActionResult.Success;
	}
}

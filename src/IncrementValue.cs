/*
 * Adds the blackboard int CountName to the int ValueName and stores the sum back under ValueName.
 */
using UnityEngine;

public class IncrementValue : Action {
	public string ValueName;
	public string CountName;

	public override ActionResult Process() {
		int value = blackboard.GetValue<int>(ValueName);
		int count = blackboard.GetValue<int>(CountName);
		blackboard.SetValue<int>(ValueName, value + count);
		return ActionResult.Success;
	}
}

/// <summary>
/// Succeeds exactly when blackboard IsPlay is true.
/// </summary>
public class IfPlay : Action {
	public override ActionResult Process() {
		if(blackboard.GetValue<bool>("IsPlay")) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

/// <summary>
/// Succeeds when the sibling CarInput reports a right steer.
/// </summary>
public class IfSwipeRight : Action {
	public override ActionResult Process() {
		return GetComponent<CarInput>().IsSteerRight ? ActionResult.Success : ActionResult.Fail;
	}
}

/// <summary>
/// Succeeds when the sibling CarInput reports a left steer.
/// </summary>
public class IfSwipeLeft : Action {
	public override ActionResult Process() {
		return GetComponent<CarInput>().IsSteerLeft ? ActionResult.Success : ActionResult.Fail;
	}
}

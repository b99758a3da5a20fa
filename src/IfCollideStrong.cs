/// <summary>
/// Succeeds when the stored CollisionVelocity has a magnitude at or above Treshold.
/// </summary>
public class IfCollideStrong : Action {
	public float Treshold;

	public override ActionResult Process() {
		var collisionVelocity = blackboard.GetValue<UnityEngine.Vector3>("CollisionVelocity");
		if(collisionVelocity.magnitude >= Treshold) {
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

/// <summary>
/// The first call records z. Each call then writes (z - start) * Modifier / 1000 to blackboard Km,
/// so 500 units with Modifier 3 gives 1.5.
/// </summary>
public class CalculateKm : Action {
	float _start;
	bool _isStart              = false;
	public float Modifier      = 3f;
	
	public override ActionResult Process() {
		if(!_isStart) {
			_start = transform.position.z;
			_isStart = true;
		}
		float km = (transform.position.z - _start) * Modifier / 1000f;
		blackboard.SetValue<float>("Km", km);
		return ActionResult.Success;
	}
}

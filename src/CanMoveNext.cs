using UnityEngine;

/// <summary>
/// Turns obj's x offset from its Awake position into a car index in Size-wide steps and writes it
/// as CurentCar. It fails past either end of the row.
/// </summary>
public class CanMoveNext : Action {
	public Transform obj;
	float _startPos;
	public float Size            = 3.49f;
	
	protected override void Awake() {
		base.Awake();

		_startPos = obj.position.x;
	}
	
	public override ActionResult Process() {
		float direction = blackboard.GetValue<float>("Direction");
		int numCars = blackboard.GetValue<int>("NumCars") - 1;

		if(direction <= 0) {
			if(_startPos - numCars * Size > obj.position.x) {
				return ActionResult.Fail;
			}
		}
		if(direction >= 0) {
			if(_startPos < obj.position.x) {
				blackboard.SetValue<int>("CurentCar", 0);
				return ActionResult.Fail;
			}
		}
		// An offset of -7 with Size 3.49 gives ceil(-2.006) = -2, so index 2. A non-positive
		// direction adds one, giving 3.
		int current = (int) Mathf.Abs(Mathf.Ceil((obj.position.x - _startPos) / Size));
		if(direction <= 0) {
			current++;
		}
		blackboard.SetValue<int>("CurentCar", current);
		
		return ActionResult.Success;
	}
}

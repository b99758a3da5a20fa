/*
 * Returns Running until the blackboard duration named DelayName has elapsed, then returns Success.
 * When UseDelay is false it succeeds at once.
 */
using UnityEngine;

public class Delay : Action {
	public string DelayName;
	float _timer;
	float _current = -1;
	
	public override ActionResult Process() {
		if(blackboard.GetValue<bool>("UseDelay") == false) {
			return ActionResult.Success;
		}
		if(_current < 0){
			_current = blackboard.GetValue<float>(DelayName);
		}
		_timer += Time.deltaTime;
		if(_timer >= _current) {
			// Resetting makes the next run re-read the duration.
			_current = -1;
			_timer = 0;
			return ActionResult.Success;
		}
		return ActionResult.Running;
	}
}

/*
 * Succeeds when the player has moved at least half of Size minus 10 from the last reference point,
 * then resets the reference. With Size 40 it fires every 10 units.
 */
using UnityEngine;


public class IfLoadNewLevel : Action {
	GameObject _actor;
	float _levelSize;
	Vector3 _lastPos;
	
	void Init() {
		_actor = Player.Instance;
		if(_actor != null) {
			_lastPos = _actor.transform.position;
		}
	}
	
	protected override void Awake() {
		base.Awake();
		Init();
	}

	public override ActionResult Process() {
		if(_actor == null) {
			// Retries the player lookup, but this tick still fails.
			Init();
			return ActionResult.Fail;
		}
		_levelSize = blackboard.GetValue<float>("Size") * 0.5f;
		var pos = _actor.transform.position;
		var magnitude = (_lastPos - pos).magnitude;

		if(magnitude + 10f >= _levelSize) {
			_lastPos = pos;
			return ActionResult.Success;				
		}
		
		return ActionResult.Fail;
	}
}

/*
 * Moves this object along world z toward a point ahead of the player. The lead distance, speed and
 * threshold are each interpolated by the player's speed relative to MaxVelocity.
 */
using UnityEngine;

public class FolowTarget : Action {
	public float MinShift;
	Transform _target;
	Rigidbody _body;

	public float MaxVelocity            = 17f;
	public float MaxThreshold           = 0.2f;
	public float MinThreshold           = 0.1f;
	public float MaxSpeed               = 3.5f;
	public float MinSpeed               = 1.5f;
	public float MaxShift               = 1.5f;
	
	void Init() {
		var actor = Player.Instance;
		if(actor == null) {
			return;
		}
		_target = actor.transform;
		_body = actor.GetComponent<Rigidbody>();
	}
	
	public override ActionResult Process() {
		if(_target == null) {
			Init();
			if(_target == null) {
				return ActionResult.Fail;
			}
		}

		float velocity = _body.velocity.magnitude;
		// Lerp clamps the ratio to 0..1, so speeds above MaxVelocity use the Max values.
		float speedModifier = velocity / MaxVelocity;
		float shift = Mathf.Lerp(MinShift, MaxShift, speedModifier);
		float speed = Mathf.Lerp(MinSpeed, MaxSpeed, speedModifier);
		float threshold = Mathf.Lerp(MinThreshold, MaxThreshold, speedModifier);
		float target = _target.position.z + shift;
		float current = transform.position.z;
		float delta = target - current;
		// The step is proportional to the remaining gap, which gives an eased approach rather than
		// a fixed speed.
		transform.Translate(Vector3.forward * delta * threshold * speed * Time.deltaTime, Space.World);

		return ActionResult.Success;
	}
}

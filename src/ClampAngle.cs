/*
 * Keeps the object's yaw near its start angle. It clamps from Process and on every physics step
 * while CanClampAngle is set. If a Player is rolled between 60 and 300 degrees, it triggers game
 * over instead, stops clamping and frees the rigidbody. Init resets the reference yaw for pooled
 * reuse.
 */
using UnityEngine;

public class ClampAngle : Action, PoolObjectInitializer {
	private float _startAngle;
	public float AngleCheck    = 0.5f;

	protected override void Awake () {
		base.Awake ();

		_startAngle = transform.eulerAngles.y;
	}

	public void Init() {
		_startAngle = transform.eulerAngles.y;
	}
	public void Deinit() {
	}

	public override ActionResult Process() {
		Clamp();
		return ActionResult.Success;
	}
	
	void FixedUpdate() {
		if(blackboard.GetValue<bool>("CanClampAngle")) {
			Clamp ();
		}
	}
	
	public void Clamp() {
		Vector3 eulerAngles = transform.eulerAngles;

		if(gameObject.tag == "Player" && eulerAngles.z >= 60.0f && eulerAngles.z <= 300.0f) {
			Debug.Log(gameObject.tag);
			Debug.Log("Clamp GameOver: " + eulerAngles.z);
			GameStateEvents.Instance.FireGameOver("Clamp Angle");
			blackboard.SetValue<bool>("CanClampAngle", false);
			var rigidbody = GetComponent<Rigidbody>();
			if(rigidbody) {
				rigidbody.constraints = RigidbodyConstraints.None;
			}
			return;
		}
		var startRotation = Quaternion.Euler(new Vector3(eulerAngles.x, _startAngle, eulerAngles.z));
		var nowRotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z));
		// Lerp at 0.95 keeps most of the current yaw and pulls it 5% back toward the start on each
		// call.
		transform.rotation = Quaternion.Lerp(startRotation, nowRotation, 0.95f);
	}
}

/*
 * Advances the orthographic camera's road position along z each frame at a constant hurry-up
 * speed. When the player car is ahead, it adds a catch-up toward the car. The player is found on
 * the first Process, and the road position starts at the car's z.
 */
using UnityEngine;

public class CameraMove : Action {
	public float HurryUpCameraSpeed;
	VelocityLimit _carVelocityLimit;
	CameraOrthographic _cameraOrthographic;

	protected override void Awake() {
		base.Awake();

		_cameraOrthographic = GetComponent<CameraOrthographic>();
	}

	bool Init() {
		if(!FindPlayer()) {
			return false;
		}
		_cameraOrthographic.RoadPosition = _carVelocityLimit.transform.position.z;
		
		return true;
	}
	
	public override ActionResult Process() {
		// Init runs only while the car is unknown. If it fails, the action keeps failing until
		// Player.Instance holds an object with a VelocityLimit.
		if(_carVelocityLimit == null && !Init()) {
			return ActionResult.Fail;
		}
		float roadPosition = _cameraOrthographic.RoadPosition;
		roadPosition += HurryUpCameraSpeed * Time.deltaTime;
		float delta = _carVelocityLimit.transform.position.z - roadPosition;
		if(delta > 0) {
			roadPosition = Mathf.MoveTowards (roadPosition, _carVelocityLimit.transform.position.z, (delta) * Time.deltaTime * (_carVelocityLimit.VelocityClamp / _cameraOrthographic.CurrentParameters.MaxGap));
		}
		_cameraOrthographic.RoadPosition = roadPosition;
		
		return ActionResult.Success;
	}

	bool FindPlayer() {
		var playerGameObject = Player.Instance;
		if(playerGameObject == null) {
			return false;
		}
		_carVelocityLimit = playerGameObject.GetComponent <VelocityLimit>();
		if(_carVelocityLimit == null) {
			return false;
		}
		return true;
	}
}

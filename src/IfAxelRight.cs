using UnityEngine;

public class IfAxelRight : Action {
	public float Force = 0.2f;
	float _value       = -2;

	public override ActionResult Process() {
		if(_value < -1) {
			_value = Input.acceleration.x;
		}
		switch(Screen.orientation) {
		case UnityEngine.ScreenOrientation.Portrait:
		case UnityEngine.ScreenOrientation.PortraitUpsideDown:
			if(Input.acceleration.x > 0) {
				if(Input.acceleration.x - _value >= Force) {
					_value = Input.acceleration.x;
					return ActionResult.Success;
				}
			}
			_value = Input.acceleration.x;
			break;
		case UnityEngine.ScreenOrientation.LandscapeLeft:
		case UnityEngine.ScreenOrientation.LandscapeRight:
			if(Input.acceleration.x > 0) {
				if(Input.acceleration.x - _value >= Force * 0.5f) {
					_value = Input.acceleration.x;
					return ActionResult.Success;
				}
			}
			_value = Input.acceleration.x;
			break;
		}
		return ActionResult.Fail;
	}
}

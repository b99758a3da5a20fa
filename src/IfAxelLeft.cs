using UnityEngine;

public class IfAxelLeft : Action {
	public float Force = 0.25f;
	float _value       = -2;

	public override ActionResult Process() {
		if(_value < -1) {
			_value = Input.acceleration.x;
		}
		switch(Screen.orientation) {
		case UnityEngine.ScreenOrientation.Portrait:
		case UnityEngine.ScreenOrientation.PortraitUpsideDown:
			if(Input.acceleration.x < 0) {
				if(_value - Input.acceleration.x >= Force) {
					_value = Input.acceleration.x;
					return ActionResult.Success;
				}
			}
			_value = Input.acceleration.x;
			break;
		case UnityEngine.ScreenOrientation.LandscapeLeft:
		case UnityEngine.ScreenOrientation.LandscapeRight:
			if(Input.acceleration.x < 0) {
				if(_value - Input.acceleration.x >= Force * 0.5f) {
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

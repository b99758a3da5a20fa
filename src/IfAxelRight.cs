/*
 * Succeeds when accelerometer x is positive and has risen by at least Force since the stored
 * reading. In landscape orientations the threshold is half of Force.
 */
using UnityEngine;

public class IfAxelRight : Action {
	public float Force = 0.2f;
	/// <summary>
	/// A value below -1 means there is no reading yet, so the first call records the current value.
	/// </summary>
	float _lastAccelerationX = -2;

	public override ActionResult Process() {
		if(_lastAccelerationX < -1) {
			_lastAccelerationX = Input.acceleration.x;
		}
		switch(Screen.orientation) {
		case UnityEngine.ScreenOrientation.Portrait:
		case UnityEngine.ScreenOrientation.PortraitUpsideDown:
			if(Input.acceleration.x > 0) {
				// A reading of 0.05 followed by 0.3 is a rise of 0.25, which passes Force 0.2.
				if(Input.acceleration.x - _lastAccelerationX >= Force) {
					_lastAccelerationX = Input.acceleration.x;
					return ActionResult.Success;
				}
			}
			_lastAccelerationX = Input.acceleration.x;
			break;
		case UnityEngine.ScreenOrientation.LandscapeLeft:
		case UnityEngine.ScreenOrientation.LandscapeRight:
			if(Input.acceleration.x > 0) {
				if(Input.acceleration.x - _lastAccelerationX >= Force * 0.5f) {
					_lastAccelerationX = Input.acceleration.x;
					return ActionResult.Success;
				}
			}
			_lastAccelerationX = Input.acceleration.x;
			break;
		}
		return ActionResult.Fail;
	}
}

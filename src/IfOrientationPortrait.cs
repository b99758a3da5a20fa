/*
 * Succeeds while the screen stays in portrait and the orthographic size is below 13.1. It also
 * succeeds once on the call where the orientation switches into portrait. Otherwise it records the
 * orientation and fails.
 */
using UnityEngine;

public class IfOrientationPortrait : Action {
	UnityEngine.ScreenOrientation _current;
	
	protected override void Awake() {
		base.Awake();
		_current = UnityEngine.Screen.orientation;
	}


	public override ActionResult Process() {
		if(_current == ScreenOrientation.Portrait ||
		   _current == ScreenOrientation.PortraitUpsideDown) {
			if(_current == Screen.orientation && Camera.main.orthographicSize < 13.1f) {
				return ActionResult.Success;
			}
		}
		if(_current != ScreenOrientation.Portrait && _current != ScreenOrientation.PortraitUpsideDown
		   && _current != Screen.orientation) {
			if(Screen.orientation == ScreenOrientation.Portrait ||
			   Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				_current = Screen.orientation;
				return ActionResult.Success;
			}
		}

		
		// Storing the orientation here lets the next call detect a switch.
		_current = Screen.orientation;
		return ActionResult.Fail;
	}
}

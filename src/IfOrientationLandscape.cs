/*
 * Succeeds while the screen stays in landscape and the main camera's orthographic size is above 8.
 * It also succeeds once when the screen switches into landscape from another orientation. Each
 * call stores the last seen orientation so the switch can be detected.
 */
using UnityEngine;

public class IfOrientationLandscape : Action {
	UnityEngine.ScreenOrientation _current;
	
	protected override void Awake() {
		base.Awake();
		_current = UnityEngine.Screen.orientation;
	}
	
	
	public override ActionResult Process() {
		if(_current == ScreenOrientation.LandscapeLeft ||
		   _current == ScreenOrientation.Landscape ||
		   _current == ScreenOrientation.LandscapeRight) {
			if(_current == Screen.orientation && Camera.main.orthographicSize > 8f) {
				return ActionResult.Success;
			}
		}
		// This branch is reached when the previous orientation was not landscape and has changed.
		if(_current != ScreenOrientation.LandscapeLeft && _current != ScreenOrientation.Landscape
		   && _current != ScreenOrientation.LandscapeRight 
		   && _current != Screen.orientation) {
			if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
			   Screen.orientation == ScreenOrientation.Landscape ||
			   Screen.orientation == ScreenOrientation.LandscapeRight) {
				_current = Screen.orientation;
				return ActionResult.Success;
			}
		}
		
		
		_current = Screen.orientation;
		return ActionResult.Fail;
	}
}

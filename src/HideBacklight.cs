/*
 * Puts NormalMaterial back on the backlight renderer when one is assigned. It succeeds either way.
 */
using UnityEngine;

public class HideBacklight : Action {
	public Renderer Backlight;
	public Material NormalMaterial;
	
	public override ActionResult Process() {
		if(Backlight != null) {
			Backlight.material = NormalMaterial;
		}
		return ActionResult.Success;
	}
}

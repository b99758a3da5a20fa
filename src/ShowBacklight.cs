/*
 * Swaps in LightMaterial when a backlight renderer is assigned, and always succeeds.
 */
using UnityEngine;

public class ShowBacklight : Action
{
	public Renderer Backlight;
	public Material LightMaterial;
	

	public override ActionResult Process()
	{
		if (Backlight != null)
		{
			Backlight.material = LightMaterial;
		}

		return ActionResult.Success;

	}
}

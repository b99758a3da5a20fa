/*
 * Spawns GlowPref half a unit above this object with the same rotation, and always succeeds.
 */
using UnityEngine;

public class ShowGlow : Action
{
	public GameObject GlowPref;



	public override ActionResult Process()
	{
		Vector3 pos = transform.position;
		Instantiate(GlowPref, new Vector3(pos.x, pos.y + 0.5f, pos.z), transform.rotation);

		return ActionResult.Success;
	}
}

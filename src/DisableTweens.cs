/*
 * Kills all DOTween tweens targeting this game object, then succeeds.
 */
using DG.Tweening;
using UnityEngine;

public class DisableTweens : Action {
	public override ActionResult Process() {
		DOTween.Kill(gameObject);
		return ActionResult.Success;
	}
}

/*
 * Deactivates the Ui object. It fails only when Ui is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HidePauseButton : Action {
	public GameObject Ui;

	public override ActionResult Process() {
		if(Ui == null) {
			return ActionResult.Fail;
		}
		Ui.SetActive(false);
		return ActionResult.Success;
	}
}

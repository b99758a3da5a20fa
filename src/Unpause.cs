/*
 * Restores normal game speed by setting the time scale to 1.
 */
using UnityEngine;

public class Unpause : Action {
    public override ActionResult Process() {
        Unstop();

        return ActionResult.Success;
    }

    public void Unstop() {
        Time.timeScale = 1f;
    }
}

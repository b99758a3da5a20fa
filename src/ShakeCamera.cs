/*
 * Starts a shake on the CameraOrthographic component of the main camera.
 */
using UnityEngine;

public class ShakeCamera : Action
{
    public override ActionResult Process()
    {
        Camera.main.GetComponent<CameraOrthographic>().StartShake();
        return ActionResult.Success;
    }
}

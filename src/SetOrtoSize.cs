/*
 * Sets the attached camera's orthographic size from blackboard "OrtoSize" on each call; the camera
 * is cached in Awake.
 */
using UnityEngine;

public class SetOrtoSize : Action
{
    private Camera _camera;

    protected override void Awake()
    {
        base.Awake();
        _camera = GetComponent<Camera>();
    }

    public override ActionResult Process()
    {
        _camera.orthographicSize = blackboard.GetValue<float>("OrtoSize");
        return ActionResult.Success;
    }

}

/*
 * Moves the assigned transform along its local x axis by the float "Direction" times Speed per
 * second. A direction of 0 leaves it in place but still succeeds.
 */
using UnityEngine;

public class MoveByDirX : Action
{
    public Transform obj;
    public float Speed = 0.4f;

    public override ActionResult Process()
    {
        float dir = blackboard.GetValue<float>("Direction");
        obj.Translate(Vector3.right * dir * Speed * Time.deltaTime);
        return ActionResult.Success;
    }
}

/*
 * Translates this object by the blackboard direction times speed times frame time; both blackboard
 * keys can be set in the inspector.
 */
using UnityEngine;

public class Move : Action
{
    public string DirectionValueName = "Direction";
    public string SpeedValueName = "Speed";

    public override ActionResult Process()
    {
        Vector3 direction = blackboard.GetValue<Vector3>(DirectionValueName);
        // A zero direction or a zero speed returns Fail without moving. Translate with one
        // argument moves in local space.
        if (direction == Vector3.zero)
        {
            return ActionResult.Fail;
        }

        float speed = blackboard.GetValue<float>(SpeedValueName);
        if (speed == 0)
        {
            return ActionResult.Fail;
        }

        transform.Translate(direction * speed * Time.deltaTime);
        return ActionResult.Success;
    }

}

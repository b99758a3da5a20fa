/*
 * Copies x and y from "Position" while keeping this object's z, and replaces the Euler angles with
 * "Rotation".
 */
using UnityEngine;

public class SetOrientation : Action
{
    public override ActionResult Process()
    {
        Vector3 pos = blackboard.GetValue<Vector3>("Position");
        Vector3 rot = blackboard.GetValue<Vector3>("Rotation");

        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        transform.eulerAngles = rot;

        return ActionResult.Success;
    }

}

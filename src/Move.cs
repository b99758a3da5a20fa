using UnityEngine;

public class Move : Action
{
    public string DirectionValueName = "Direction";
    public string SpeedValueName = "Speed";

    public override ActionResult Process()
    {
        Vector3 vector = blackboard.GetValue<Vector3>(DirectionValueName);
        if (vector == Vector3.zero)
        {
            return ActionResult.Fail;
        }

        float speed = blackboard.GetValue<float>(SpeedValueName);
        if (speed == 0)
        {
            return ActionResult.Fail;
        }

        transform.Translate(vector * speed * Time.deltaTime);
        return ActionResult.Success;
    }

}

using UnityEngine;

public class StartScreenTouch : Action
{
    public override ActionResult Process()
    {
        var result = GetComponent<CarInput>().IsStopCar ? ActionResult.Success : ActionResult.Fail;
        return result;
    }
}

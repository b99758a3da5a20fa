using UnityEngine;

public class StopScreenTouch : Action
{
    public override ActionResult Process()
    {
        var result = GetComponent<CarInput>().IsStartCar ? ActionResult.Success : ActionResult.Fail;
        return result;
    }
}

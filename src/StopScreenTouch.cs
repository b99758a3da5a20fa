/*
 * Succeeds when the car input reports IsStartCar and fails otherwise; the component is looked up
 * on each call.
 */
using UnityEngine;

public class StopScreenTouch : Action
{
    public override ActionResult Process()
    {
        return GetComponent<CarInput>().IsStartCar ? ActionResult.Success : ActionResult.Fail;
    }
}

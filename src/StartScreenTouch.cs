/*
 * Succeeds when the car input reports IsStopCar and fails otherwise; the component is looked up on
 * each call.
 */
using UnityEngine;

public class StartScreenTouch : Action
{
    public override ActionResult Process()
    {
        return GetComponent<CarInput>().IsStopCar ? ActionResult.Success : ActionResult.Fail;
    }
}

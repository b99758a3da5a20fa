/*
 * Succeeds while the primary mouse button is held and fails otherwise.
 */
using UnityEngine;

public class ScreenTouch : Action
{
    public override ActionResult Process()
    {
        if ( Input.GetMouseButton(0) )
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }

}

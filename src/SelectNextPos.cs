/*
 * Stores in "NextPos" the assigned transform's x moved by Size times "Direction". It then
 * broadcasts "UpdateState" to this object and its children.
 */
using UnityEngine;

public class SelectNextPos : Action
{

    public Transform Obj;
    public float Size;

    public override ActionResult Process()
    {
        float dir = blackboard.GetValue<float>("Direction");
        float pos = Obj.position.x + Size * dir;

        blackboard.SetValue<float>("NextPos", pos);
        BroadcastMessage( "UpdateState" );

        return ActionResult.Success;
    }

}

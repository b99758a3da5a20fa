/*
 * Activates each direct child of the blackboard "LevelObject" and fails when none is set.
 * Iterating a transform visits direct children only, not deeper descendants.
 */
using UnityEngine;


public class MakeChildrenActive : Action
{

    public override ActionResult Process()
    {
        GameObject levelObject = blackboard.GetValue<GameObject>("LevelObject");
        if (null == levelObject)
        {
            return ActionResult.Fail;
        }

        foreach (Transform child in levelObject.transform)
        {
            child.gameObject.SetActive(true);
        }

        return ActionResult.Success;
    }

}

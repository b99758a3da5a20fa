using UnityEngine;


public class MakeChildrenActive : Action
{

    public override ActionResult Process()
    {
        GameObject obj = blackboard.GetValue<GameObject>("LevelObject");
        if (null == obj)
        {
            return ActionResult.Fail;
        }

        foreach (Transform child in obj.transform)
        {
            child.gameObject.SetActive(true);
        }

        return ActionResult.Success;
    }

}

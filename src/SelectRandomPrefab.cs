using UnityEngine;



public class SelectRandomPrefab : Action
{
    public PoolList Pools;

    
    public override ActionResult Process()
    {
        if (Pools.Elements.Length == 0)
        {
            return ActionResult.Fail;
        }

        string obj = Pools.GetRandomPool();

        blackboard.SetValue<string>("Prefab", obj);
        return ActionResult.Success;
    }
}

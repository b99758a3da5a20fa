/*
 * Writes the name from the pool list's GetRandomPool to "Prefab" and fails when the list has no
 * elements; Pools must be assigned.
 */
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

        string prefab = Pools.GetRandomPool();

        blackboard.SetValue<string>("Prefab", prefab);
        return ActionResult.Success;
    }
}

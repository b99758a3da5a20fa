/*
 * Places each level so its near edge sits at the running "NextLevelEdge" z, then moves that edge
 * forward by the level's "Size".
 */
using UnityEngine;

/// <summary>
/// Перемещает уровень к концу дороги.
/// </summary>
public class RepositionLevel : Action
{
    /// <summary>
    /// Длина начального участка дороги.
    /// </summary>
    public float StartLength = 8f;


    protected override void Awake()
    {
        base.Awake();
        // Seeds the edge with the start section's length, so the first level begins after it.
        blackboard.SetValue<float>("NextLevelEdge", StartLength);
    }


    public override ActionResult Process()
    {
        float size = blackboard.GetValue<float>("Size");
        GameObject levelObject = blackboard.GetValue<GameObject>("LevelObject");
        if (null == levelObject)
        {
            return ActionResult.Fail;
        }

        float nextEdge = blackboard.GetValue<float>("NextLevelEdge");
        // Sets z to the segment's centre. Example: edge 8 and size 40 give z 28, and the next edge
        // becomes 48.
        levelObject.transform.position = new Vector3(0, 0, nextEdge + size / 2);

        nextEdge += size;
        blackboard.SetValue<float>("NextLevelEdge", nextEdge);

        return ActionResult.Success;
    }
}

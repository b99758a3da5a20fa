/*
 * Eases the object along x toward a slot 3.49 units left of its start for each step of the
 * "CurentCar" index, and succeeds once within 0.1 of it.
 */
using UnityEngine;

public class MoveObjectToNextPos : Action
{
    public Transform Obj;

    private float _startPos;

    protected override void Awake()
    {
        base.Awake();
        // The start x is captured once, and every target is an offset from it.
        _startPos = Obj.position.x;
    }


    public override ActionResult Process()
    {
        int CurentCar = blackboard.GetValue<int>("CurentCar");

        // Example: start 0, CurentCar 2, current x -5 gives 0 - 6.98 + 5 = -1.98.
        float deltaPosition = _startPos - (float)(CurentCar * 3.49) - Obj.position.x;
    
        if (Mathf.Abs(deltaPosition) <= 0.1)
        {
            return ActionResult.Success;
        }

        // The step is proportional to the remaining distance at 2.4 per second, so motion slows
        // near the target. Fail is returned while it is still moving.
        Obj.Translate(new Vector3((deltaPosition * 0.8f) * 3f * Time.deltaTime, 0, 0));

        return ActionResult.Fail;
    }
}

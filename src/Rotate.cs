/*
 * Spins this object about Axis at Speed degrees per second and succeeds on every tick.
 */
using UnityEngine;

public class Rotate : Action
{
    public Vector3 Axis = new Vector3(0, 1, 0);
    public float Speed = 3;


    public override ActionResult Process()
    {
        transform.Rotate(Axis, Speed * Time.deltaTime);
        return ActionResult.Success;
    }

}

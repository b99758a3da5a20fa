/*
 * Locks the y Euler angle to its value at Awake on every Process call, keeping the current x and
 * z.
 */
using UnityEngine;

public class RotationLimit : Action
{
    private float _value;
    
    protected override void Awake()
    {
        base.Awake();
        _value = transform.eulerAngles.y;
    }

    
    public override ActionResult Process()
    {
        Vector3 rotation = transform.eulerAngles;
        transform.eulerAngles = new Vector3(rotation.x, _value, rotation.z);
        return ActionResult.Success;
    }
}

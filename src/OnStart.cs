/*
 * A one-shot trigger. Process succeeds once after Start or pool Init, then fails until it is armed
 * again; Deinit disarms it.
 */
using UnityEngine;


public class OnStart : Action, PoolObjectInitializer
{
    private bool _start;


    void Start()
    {
        _start = true;
    }


    public void Init()
    {
        _start = true;
    }


    public void Deinit()
    {
        _start = false;
    }


    public override ActionResult Process()
    {
        if (_start)
        {
            // Reset before returning, so only the first call after arming succeeds.
            _start = false;
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }

}

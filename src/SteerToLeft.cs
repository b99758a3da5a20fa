/*
 * Calls Steer with -1 on SteerTween and reports Running until the Rigidbody's tween ends, then
 * reports Success once.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(IfCollideWith), typeof(IfSwipeRight))]
public class SteerToLeft : Action
{
    public List<WheelCollider> FrontWheels;
    public List<WheelCollider> BackWheels;
    public float XAxis;

    public float SteerSpeed = 20;
    public float SteerForwardSpeed = 14;

    private GameObject _node;
    private bool _steering;
    


    protected override void Awake()
    {
        base.Awake();
    }



    public override ActionResult Process()
    {
        // While any DOTween tween targets the Rigidbody, the action waits and starts nothing new.
        if( DG.Tweening.DOTween.IsTweening( GetComponent<Rigidbody>() ) )
        {
            return ActionResult.Running;
        }

        // _steering records that the steer was issued. The first call after the tween ends clears
        // it and succeeds, so the next run steers again.
        if (_steering == false)
        {
            _steering = true;
            GetComponent<SteerTween>().Steer(-1);
            
            return ActionResult.Running;
        }

        _steering = false;
        return ActionResult.Success;
    }

}

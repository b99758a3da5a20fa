/*
 * On start, multiplies the main car's speed values by 1.5 and its stop rates by 2, and divides
 * them back on end.
 */
using UnityEngine;

public class PEMainCarSpeedUp : PowerupEffect
{
    protected override void OnStart()
    {
        var move = MainCar.Instance.LogicBody.GetComponent<CarMove>();
        // Start and end must pair up: two starts followed by one end leave the speed at 1.5 times
        // its base.
        move.MaxSpeed *= 1.5f;
        move.Speed *= 1.5f;

        var stop = MainCar.Instance.LogicBody.GetComponent<CarStop>();
        stop.FastForwardSpeed *= 2;
        stop.Deceleration *= 2;
        stop.Acceleration *= 2;
    }

    protected override void OnEnd()
    {
        var move = MainCar.Instance.LogicBody.GetComponent<CarMove>();
        move.Speed /= 1.5f;
        move.MaxSpeed /= 1.5f;

        var stop = MainCar.Instance.LogicBody.GetComponent<CarStop>();
        stop.FastForwardSpeed /= 2;
        stop.Deceleration /= 2;
        stop.Acceleration /= 2;
    }
}

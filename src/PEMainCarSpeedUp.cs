using UnityEngine;

public class PEMainCarSpeedUp : PowerupEffect
{
    protected override void OnStart()
    {
        var m = MainCar.Instance.LogicBody.GetComponent<CarMove>();
        m.MaxSpeed *= 1.5f;
        m.Speed *= 1.5f;

        var stop = MainCar.Instance.LogicBody.GetComponent<CarStop>();
        stop.FastForwardSpeed *= 2;
        stop.Deceleration *= 2;
        stop.Acceleration *= 2;
    }

    protected override void OnEnd()
    {
        var m = MainCar.Instance.LogicBody.GetComponent<CarMove>();
        m.Speed /= 1.5f;
        m.MaxSpeed /= 1.5f;

        var stop = MainCar.Instance.LogicBody.GetComponent<CarStop>();
        stop.FastForwardSpeed /= 2;
        stop.Deceleration /= 2;
        stop.Acceleration /= 2;
    }
}

/*
 * On Awake, sets the car's speed limit, start power, blackboard Speed and brake power from
 * PlayerPrefs keys built from the object's name, keeping the current values as defaults.
 */
using UnityEngine;

public class CarParametersInit : MonoBehaviour {

    void Awake()
    {
        VelocityLimit velocityLimit = GetComponent<VelocityLimit>();
        WheelTorque wheelTorque = GetComponent<WheelTorque>();
        Blackboard blackboard = GetComponent<Blackboard>();
        BrakeWheelTorque breakTorque = GetComponent<BrakeWheelTorque>();

        velocityLimit.VelocityClamp = PlayerPrefs.GetFloat(name + "_MaxSpeed", velocityLimit.VelocityClamp);
        wheelTorque.StartPower = PlayerPrefs.GetFloat(name + "_StartSpeed", wheelTorque.StartPower);
        // An object named Buggy reads Buggy_EnginePower here and stores it as the blackboard's
        // Speed entry.
        blackboard.SetValue("Speed", PlayerPrefs.GetFloat(
            name + "_EnginePower",
            blackboard.GetValue<float>("Speed")));
        breakTorque.BrakePower = PlayerPrefs.GetFloat(name + "_BrakePower", breakTorque.BrakePower);
    }
}

/*
 * On entering a collider tagged "Stoper", flags the car stopped in WheelTorque, then runs
 * BrakeWheelTorque.Process on this object.
 */
using UnityEngine;

public class StopAtCrossroad : MonoBehaviour
{
    #region Constants and fields

    private const string StopTag = "Stoper";

    #endregion

    #region Methods

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == StopTag)
        {
            GetComponent<WheelTorque>().CarStoped = true;
            GetComponent<BrakeWheelTorque>().Process();
        }
    }

    #endregion
}

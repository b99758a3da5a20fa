/*
 * Crashes any car whose collider enters this trigger with reason TrainFlatten, skipping the ghost
 * car layer and colliders with no Car parent.
 */
using UnityEngine;

public class TrainSplattenGameOver : MonoBehaviour
{
    //-------------------------------------------------------------
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other + " " + LayerMask.LayerToName(other.gameObject.layer));
        
        if (other.gameObject.layer == (int) SRLayers.GhostMainCar)
        {
            return;
        }
        var car = other.GetComponentInParent<Car>();
        if (car == null)
        {
            return;
        }
        // Cars that have already crashed are left alone, so Crash runs once per car.
        if (!car.IsCrashed)
        {
            car.Crash(CrashReason.TrainFlatten);
        }
        
    }
    //-------------------------------------------------------------
}

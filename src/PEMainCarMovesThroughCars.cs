/*
 * While active, turns off the main car's collision trigger and moves its colliders from the
 * MainCar layer to GhostMainCar; OnEnd reverses both.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEMainCarMovesThroughCars : PowerupEffect
{
    protected override void OnStart()
    {
        MainCar.Instance.RigidBody.GetComponent<CarLogicBody>().DisableCollisionTrigger = true;
        foreach (var collider in MainCar.Instance.RigidBody.GetComponentsInChildren<Collider>())
        {
            // Only colliders on MainCar are moved, so colliders on other layers are left as they
            // are.
            if (collider.gameObject.layer == (int)SRLayers.MainCar)
            {
                collider.gameObject.layer = (int)SRLayers.GhostMainCar;
            }
        }
    }

    protected override void OnEnd()
    {
        MainCar.Instance.RigidBody.GetComponent<CarLogicBody>().DisableCollisionTrigger = false;
        foreach (var collider in MainCar.Instance.RigidBody.GetComponentsInChildren<Collider>())
        {
            if (collider.gameObject.layer == (int)SRLayers.GhostMainCar)
            {
                collider.gameObject.layer = (int)SRLayers.MainCar;
            }
        }
    }
}

/*
 * Adds one health through HealthManager on start; ending changes nothing.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEHealth : PowerupEffect
{
    protected override void OnStart()
    {
        HealthManager.Instance.Health += 1;
    }
}

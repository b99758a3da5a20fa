/*
 * An empty PowerupEffect subclass that differs from its base only by type.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEPoliceStopsBeforeCrossroad : PowerupEffect
{
}

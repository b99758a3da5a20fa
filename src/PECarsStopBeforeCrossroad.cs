/*
 * Adds no action of its own; CrossroadTrigger reacts to its events.
 */
using UnityEngine;

public class PECarsStopBeforeCrossroad : PowerupEffect
{
}

/*
 * Adds no action of its own; listeners use only IsActive and its events.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PECoinsMagnet : PowerupEffect
{
}

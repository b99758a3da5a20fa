/*
 * Adds no members to PowerupEffect, so all its behaviour comes from the base class.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEOncomingCarsDontStopBeforeCrossroad : PowerupEffect
{
}

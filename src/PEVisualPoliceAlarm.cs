/*
 * Adds nothing to PowerupEffect; only its type sets it apart from the base.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEVisualPoliceAlarm : PowerupEffect
{
}

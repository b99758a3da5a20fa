/*
 * Declares no fields or methods, so it acts exactly as PowerupEffect does.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEVisualGhost : PowerupEffect
{
}

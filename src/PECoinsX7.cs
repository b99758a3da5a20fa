/*
 * Adds no action of its own; CoinsValueByPowerup forces 7 while it runs.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PECoinsX7 : PowerupEffect
{
}

/*
 * Adds no action of its own; CoinsValueByPowerup sets the base to 5 from its events.
 */
using UnityEngine;

public class PECoinsX5 : PowerupEffect
{
}

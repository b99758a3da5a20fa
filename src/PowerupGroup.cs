/*
 * Asset listing powerups, used by Powerup.ConflictWithGroup to name a whole set to conflict with.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Powerup", menuName = "Custom/PowerupGroup")]
public class PowerupGroup : ScriptableObject
{
    public List<Powerup> Powerups;
}

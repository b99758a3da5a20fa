/*
 * Asset describing a powerup: the effect types it runs, the powerups and groups it conflicts with,
 * its duration, whether a crash ends it, and its display data.
 */
using System.Collections.Generic;
using TypeReferences;
using UnityEngine;

[CreateAssetMenu(fileName = "New Powerup", menuName = "Custom/Powerup")]
public class Powerup : ScriptableObject
{
    [ClassExtends(typeof(PowerupEffect))]
    public List<ClassTypeReference> Effects;

    public List<Powerup> ConflictWith;

    public List<PowerupGroup> ConflictWithGroup;

    public bool EndOnCrash;

    public float TimeLength;

    public Sprite TimerIcon;

    public Color BlinkColor;

    public bool WithSantaHat;
}

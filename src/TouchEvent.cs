/*
 * Value type that groups the TouchableComponent owning a touch with its finger id, 2D world
 * position and 3D screen position.
 */
using UnityEngine;

public struct TouchEvent
{
    public Vector2 WorldPosition;
    public Vector3 ScreenPosition;
    public int Finger;

    public TouchableComponent Owner;

    public TouchEvent(
        TouchableComponent owner,
        Vector2 wPos,
        Vector3 sPos,
        int finger
    )
    {
        Owner = owner;
        WorldPosition = wPos;
        ScreenPosition = sPos;
        Finger = finger;
    }
}

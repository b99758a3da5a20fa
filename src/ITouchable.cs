/*
 * Touch target told when a finger begins, holds and ends a touch, with screen and world positions;
 * getLayer reports its int layer.
 */
using UnityEngine;

public interface ITouchable
{
    int getLayer();
    void TouchBegun(Vector3 sPos, Vector3 wPos, int fingerId);
    void TouchHold(Vector3 sPos, Vector3 wPos, int fingerId, float time);
    void TouchEnd(Vector3 sPos, Vector3 wPos, int fingerId, float time);
}

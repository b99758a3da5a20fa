using System;
using UnityEngine;

/// <summary>
/// Spline knot with its two handles, stored as offsets from MainPoint.
/// </summary>
[Serializable]
public class SplinePoint
{
    public Vector3 MainPoint;
    public Vector3 RightPoint;
    public Vector3 LeftPoint;

    public Vector3 RightPointPosition()
    {
        return MainPoint + RightPoint;
    }

    /// <summary>
    /// When mirrored the left handle is the right one reflected through MainPoint.
    /// </summary>
    public Vector3 LeftPointPosition(bool mirrored)
    {
        return MainPoint + (mirrored ? -RightPoint : LeftPoint);
    }
}

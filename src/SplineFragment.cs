/*
 * Stores a start point, two control points and an end point. GetPoint evaluates the cubic in
 * Bernstein form for t from 0 to 1, and GetDerivative gives its rate of change in t.
 */
using UnityEngine;

/// <summary>
/// Cubic Bezier curve: start, two control points, end.
/// </summary>
public class SplineFragment
{
    private readonly Vector3 _start, _control1, _control2, _end;

    public SplineFragment(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end)
    {
        _start = start;
        _control1 = control1;
        _control2 = control2;
        _end = end;
    }

    public Vector3 GetPoint(float t)
    {
        float u = 1 - t;
        // At t = 0.5 the four weights are 1/8, 3/8, 3/8 and 1/8, so the control points pull the
        // midpoint but are not reached.
        return u * u * u * _start + 3 * u * u * t * _control1 + 3 * u * t * t * _control2 + t * t * t * _end;
    }

    public Vector3 GetDerivative(float t)
    {
        float u = 1 - t;
        // At t = 0 this is 3 * (control1 - start), so the curve leaves the start heading toward
        // the first control point.
        return 3 * u * u * (_control1 - _start) + 6 * u * t * (_control2 - _control1) + 3 * t * t * (_end - _control2);
    }
}

using UnityEngine;

/// <summary>
/// Chain of Bezier fragments. The parameter t runs 0..1 over the whole chain, each fragment taking
/// an equal share; percent is the fraction of the arc length.
/// </summary>
public class Spline
{
    private const int SamplesPerFragment = 20;

    private readonly SplineFragment[] _fragments;
    // Arc length from the start up to each sample, samples evenly spaced in t.
    private readonly float[] _lengths;

    public int FragmentCount { get { return _fragments.Length; } }

    public Spline(SplineFragment[] fragments)
    {
        _fragments = fragments;
        _lengths = new float[fragments.Length * SamplesPerFragment + 1];
        Vector3 previous = GetPoint(0);
        for (int i = 1; i < _lengths.Length; i++)
        {
            Vector3 next = GetPoint((float)i / (_lengths.Length - 1));
            _lengths[i] = _lengths[i - 1] + Vector3.Distance(previous, next);
            previous = next;
        }
    }

    public Vector3 GetPoint(float t)
    {
        float local;
        return _fragments[FragmentAt(t, out local)].GetPoint(local);
    }

    /// <summary>
    /// Unit normal in the XY plane, to the left of the direction of travel.
    /// </summary>
    public Vector3 GetNormal2D(float t)
    {
        float local;
        Vector3 tangent = _fragments[FragmentAt(t, out local)].GetDerivative(local);
        return new Vector3(-tangent.y, tangent.x, 0).normalized;
    }

    public float PercentToT(float percent)
    {
        float total = _lengths[_lengths.Length - 1];
        if (total <= 0)
        {
            return Mathf.Clamp01(percent);
        }

        float length = Mathf.Clamp01(percent) * total;
        int i = 1;
        while (i < _lengths.Length - 1 && _lengths[i] < length)
        {
            i++;
        }
        float span = _lengths[i] - _lengths[i - 1];
        float part = span > 0 ? (length - _lengths[i - 1]) / span : 0;
        return (i - 1 + part) / (_lengths.Length - 1);
    }

    public Vector3 GetPointByPercent(float percent)
    {
        return GetPoint(PercentToT(percent));
    }

    private int FragmentAt(float t, out float local)
    {
        float scaled = Mathf.Clamp01(t) * _fragments.Length;
        int index = Mathf.Min((int)scaled, _fragments.Length - 1);
        local = scaled - index;
        return index;
    }
}

/*
 * Builds a spline of four-point fragments from a serialized array of control points and previews
 * it as editor gizmos. Each point supplies a main position plus handle positions. CreateSpline
 * joins each point to the next and adds a wrap-around fragment when Closed. It runs on Awake, on
 * OnValidate, from SetPoints, and lazily from the Spline getter. SplineChanged fires after a
 * rebuild from two or more points, but not when the placeholder spline is built.
 */
using System;
using System.Linq;
using UnityEngine;

public class CurvedPath : MonoBehaviour
{
    public event System.Action SplineChanged = () => { };

    public Spline Spline
    {
        get
        {
            if (_spline == null) 
            {
                CreateSpline();
            }
			
            return _spline;
        }
        private set { _spline = value; }
    }

    /// <summary>
    /// Returns a copy made by ToArray, so editing the returned array leaves the path unchanged; use
    /// SetPoints to replace the points and rebuild.
    /// </summary>
    public SplinePoint[] Points { get { return _points.ToArray(); } }
    /// <summary>
    /// Passed to LeftPointPosition for each incoming handle; when set, the left handle gizmos are
    /// also not drawn.
    /// </summary>
    public bool UseMirroredRightPoints;
    public bool Closed;
    public bool Edit;

    [SerializeField]
    private SplinePoint[] _points = new SplinePoint[0];

    private Spline _spline;

    private void Awake()
    {
        CreateSpline();
    }
    
    public void SetPoints(SplinePoint[] points)
    {
        // Stores the caller's array itself, so later edits to that array only show up after
        // another rebuild.
        _points = points;
        CreateSpline();
    }
    
    private void OnValidate()
    {
        CreateSpline();
    }

    private void CreateSpline()
    {
        // With zero or one point, a single fragment collapsed at the origin stands in, and
        // SplineChanged is not raised.
        if (_points.Length < 2)
        {
            _spline = new Spline(new[] { new SplineFragment(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero) });
            return;
        }
        
        // An open path of N points has N-1 fragments and a closed one has N; for example, 4 points
        // give 3 or 4 fragments.
        var fragments = new SplineFragment[_points.Length - (Closed ? 0 : 1)];
        for (int i = 0; i < _points.Length - 1; i++)
        {
            // Fragment i runs from point i's main position through its right handle and point
            // i+1's left handle to point i+1's main position.
            var fragment = new SplineFragment(
                _points[i].MainPoint,
                _points[i].RightPointPosition(),
                _points[i + 1].LeftPointPosition(UseMirroredRightPoints),
                _points[i + 1].MainPoint);

            fragments[i] = fragment;
        }
        if (Closed)
        {
            var fragment = new SplineFragment(
                _points[_points.Length - 1].MainPoint,
                _points[_points.Length - 1].RightPointPosition(),
                _points[0].LeftPointPosition(UseMirroredRightPoints),
                _points[0].MainPoint);

            // The wrap fragment fills the extra last slot, leading from the last point back to the
            // first.
            fragments[_points.Length - 1] = fragment;
        }
        
        _spline = new Spline(fragments);
        
        SplineChanged();
    }

    private void OnDrawGizmosSelected()
    {
        if (_spline == null)
        {
            return;
        }

        // Ten line segments per fragment: 3 fragments give 30 lines, sampled at i/30.
        int segmentToDraw = _spline.FragmentCount * 10;

        foreach (var point in _points)
        {
            Gizmos.color = Color.red;
            // Points are stored relative to the object, so only transform.position is added;
            // rotation and scale are ignored here.
            Gizmos.DrawSphere(point.MainPoint + transform.position, 0.1f);

            Gizmos.color = Color.green;
            Gizmos.DrawSphere(point.RightPointPosition() + transform.position, 0.05f);
            Gizmos.DrawLine(point.MainPoint + transform.position, point.RightPointPosition() + transform.position);
			
            if (!UseMirroredRightPoints)
            {
                Gizmos.DrawSphere(point.LeftPointPosition(UseMirroredRightPoints) + transform.position, 0.05f);
                Gizmos.DrawLine(point.MainPoint + transform.position, point.LeftPointPosition(UseMirroredRightPoints) + transform.position);
            }
        }

        // GetPoint is sampled from 0 to 1 across the whole spline, not per fragment.
        Vector3 previousPoint = _spline.GetPoint(0);
        Gizmos.color = Color.white;
        for (int i = 1; i <= segmentToDraw; i++)
        {
            Vector3 nextPoint = _spline.GetPoint((float)i / segmentToDraw);

            Gizmos.DrawLine(previousPoint + transform.position, nextPoint + transform.position);
			
            previousPoint = nextPoint;
        }
    }
}

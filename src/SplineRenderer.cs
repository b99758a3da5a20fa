using System;
using UnityEngine;

/// <summary>
/// Mesh bezier curve renderer script.
/// Generates mesh at play/edit mode using CurvedPath script.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class SplineRenderer : MonoBehaviour
{
    #region Attributes

    /// <summary>
    /// Curved path to use for mesh generation
    /// </summary>
    [SerializeField]
    private CurvedPath Path;
    /// <summary>
    /// Mesh color
    /// </summary>
    public Color32 Color;
    /// <summary>
    /// Mesh Width (2 * spline width)
    /// </summary>
    public float Width;
    /// <summary>
    /// Mesh segments count
    /// </summary>
    [SerializeField]
    private int Quality = 50;

    /// <summary>
    /// Mesh draw start percent
    /// </summary>
    [Range(0.0f, 2.0f)]
    [SerializeField]
    private float _startPercent;
    /// <summary>
    /// Mesh draw end percent
    /// </summary>
    [Range(0.0f, 2.0f)]
    [SerializeField]
    private float _endPercent = 1f;
    /// <summary>
    /// Mesh draw start percent public property (with mesh regeneration)
    /// </summary>
    public float StartPercent
    {
        get { return _startPercent; }
        set
        {
            _startPercent = value;
            GenerateMesh();
        }
    }
    /// <summary>
    /// Mesh draw end start percent public property (with mesh regeneration)
    /// </summary>
    public float EndPercent
    {
        get { return _endPercent; }
        set
        {
            _endPercent = value;
            GenerateMesh();
        }
    }
    /// <summary>
    /// Flag helps to detect if mesh was copied or deeply constructed
    /// </summary>
    [HideInInspector]
    private int ownerID;
    private MeshFilter _mf;
    private Mesh _mesh;

    #endregion

    #region Methods

    private void Awake()
    {
        GenerateMesh();

        SubscribePathChanges();
    }

    private void OnValidate()
    {
        GenerateMesh();

        SubscribePathChanges();
    }

    private void OnDestroy()
    {
        if (Path != null)
            Path.SplineChanged -= PathOnSplineChanged;
    }

    private void PathOnSplineChanged()
    {
        GenerateMesh();
    }

    /// <summary>
    /// Rebuilds the whole strip each call. The mesh stays empty when there is no path; otherwise it
    /// has two vertices per ring and two triangles per segment.
    /// </summary>
    private void GenerateMesh()
    {
        // Quality divides the step below; clamping to 1 avoids a zero step and division by zero.
        if (Quality < 1)
        {
            Quality = 1;
        }

        // Clear current mesh

        Mesh.Clear();

        // Nothing to calculate if there is no path

        if (Path == null || Path.Spline == null)
        {
            // The mesh has already been cleared, so without a path nothing is drawn.
            return;
        }

        // Normalize start and end percents

        float start = Mathf.Min(StartPercent, EndPercent);
        // Swapping lets reversed percents still give a non-negative span. Equal percents give zero
        // segments: two vertices, no triangles.
        float end = Mathf.Max(StartPercent, EndPercent);

        // Get path segments count

        int segmentsCount = Mathf.CeilToInt((end - start) / (1.0f / Quality));

        // Initialize vertices and triangles arrays

        Vector3[] vertices = new Vector3[(segmentsCount + 1) * 2];
        // Example: start 0.1, end 0.35, Quality 10 gives CeilToInt(2.5) = 3 segments, 8 vertices
        // and 18 indices.
        Vector3[] normals = new Vector3[(segmentsCount + 1) * 2];
        int[] triangles = new int[6 * segmentsCount];

        // Calculate mesh vertices

        for (int i = 0; i < segmentsCount + 1; i++)
        {
            // Find local start and end path percent

            float localStart = start + i / (float)Quality;

            // The step is fixed at 1/Quality, so the last ring overshoots and is clamped onto end,
            // leaving a shorter final segment (0.3 to 0.35 above).
            if (localStart > end)
            {
                localStart = end;
            }

            // Calculate parameter by local start and end path percent

            float t = Path.Spline.PercentToT(localStart);

            // Calculate vertex position by the spline parameter and width

            vertices[i * 2] = Path.Spline.GetPoint(t) + Path.Spline.GetNormal2D(t) * Width;
            // Even indices offset to one side and odd to the other, each by Width, so the strip is
            // 2 * Width across.
            vertices[i * 2 + 1] = Path.Spline.GetPoint(t) - Path.Spline.GetNormal2D(t) * Width;
        }

        // Set every normal to back

        for (int i = 0; i < (segmentsCount + 1) * 2; i++)
        {
            normals[i] = Vector3.back;
        }

        // Layout vertices in triangles

        for (int i = 0; i < segmentsCount; i++)
        {
            // Each segment joins ring i (2i, 2i+1) and ring i+1 (2i+2, 2i+3). The winding decides
            // the visible side.
            triangles[i * 6] = 0 + i * 2;
            triangles[i * 6 + 1] = 3 + i * 2;
            triangles[i * 6 + 2] = 1 + i * 2;
            triangles[i * 6 + 3] = 0 + i * 2;
            triangles[i * 6 + 4] = 2 + i * 2;
            triangles[i * 6 + 5] = 3 + i * 2;
        }

        // Position mesh in world

        Mesh.vertices = vertices;

        // Set mesh normals

        Mesh.normals = normals;

        // Set mesh triangles layout

        Mesh.triangles = triangles;

        Mesh.RecalculateBounds();
    }

    private void SubscribePathChanges()
    {
        if (Path != null)
        {
            // Removing first keeps Awake and repeated OnValidate calls from adding the handler
            // twice.
            Path.SplineChanged -= PathOnSplineChanged;
            Path.SplineChanged += PathOnSplineChanged;
        }
    }

    #endregion

    #region Helper properties

    private MeshFilter mf
    {
        get
        {
            _mf = _mf ?? GetComponent<MeshFilter>();
            _mf = _mf ?? gameObject.AddComponent<MeshFilter>();
            return _mf;
        }
    }

    private Mesh Mesh
    {
        get
        {
            bool ownsMesh = ownerID == gameObject.GetInstanceID();

            // A new mesh replaces the filter's shared one unless ownerID matches this GameObject,
            // so a copy stops editing another object's mesh.
            if (mf.sharedMesh == null || !ownsMesh)
            {
                mf.sharedMesh = _mesh = new Mesh();
                ownerID = gameObject.GetInstanceID();
                _mesh.name = "Mesh [" + ownerID + "]";
            }

            return _mesh;
        }
    }

    #endregion
}

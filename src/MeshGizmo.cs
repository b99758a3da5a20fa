/*
 * Draws a wireframe of the chosen mesh at the object's position, rotation and local scale in the
 * Scene view. It draws only when _draw is on and a mesh is set, and then either always or only
 * while the object is selected, depending on _drawAlways.
 */
using UnityEngine;

public class MeshGizmo : MonoBehaviour 
{
    [SerializeField]
    private Mesh _mesh;

    [SerializeField]
    private bool _draw;

    [SerializeField]
    private bool _drawAlways;

    private void OnDrawGizmos()
    {
        if (_draw && _drawAlways && _mesh != null)
        {
            Gizmos.DrawWireMesh(_mesh, transform.position, transform.rotation, transform.localScale);
        }
    }

    /// <summary>
    /// Draws only when _drawAlways is off, so the mesh is never drawn twice.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        if (_draw && !_drawAlways && _mesh != null)
        {
            Gizmos.DrawWireMesh(_mesh, transform.position, transform.rotation, transform.localScale);
        }
    }
}

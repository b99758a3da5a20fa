using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The <see cref="Trigger"/> class.
/// Helper trigger class that gets all colliders inside of it and check does those colliders has right tag.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Trigger : MonoBehaviour
{
	#region Fields
    /// <summary>
    /// Array of tags that will be tracked inside of trigger.
    /// </summary>
    public string[] Tags;

    /// <summary>
    /// A set, so repeated enters of one collider count once.
    /// </summary>
    private HashSet<Collider> _colliders = new HashSet<Collider>();
	#endregion

	#region Methods
	/// <summary>
    /// Is any of the controlled objects inside of this trigger.
    /// </summary>
    /// <returns></returns>
    public bool IsObjectInside()
    {
        return _colliders.Count > 0;
    }

    void OnEnable()
    {
        // Starts empty on each enable; only colliders entering afterwards are counted.
        _colliders.Clear();
    }

    void OnTriggerEnter(Collider collider)
    {
        // Tags must match exactly.
        if (Tags.Contains(collider.tag))
        {
            _colliders.Add(collider);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // Removing an untracked collider does nothing.
        _colliders.Remove(collider);
    }
	#endregion
}

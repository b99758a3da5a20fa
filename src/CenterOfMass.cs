/*
 * Sets the required Rigidbody's center of mass to a serialized offset once, when Start runs.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CenterOfMass : MonoBehaviour 
{
    [SerializeField]
    Vector3 _value;

    void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = _value;
    }
}

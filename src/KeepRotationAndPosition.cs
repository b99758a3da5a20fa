/*
 * Holds the object at its starting offset from the parent while ignoring the parent's rotation.
 */
using UnityEngine;

public class KeepRotationAndPosition : MonoBehaviour
{
    //-------------------------------------------------------
    private Vector3 _localPosition;
    private Vector3 _localRotation;
    //-------------------------------------------------------
    void Start()
    {
        _localPosition = transform.localPosition;
        _localRotation = transform.localEulerAngles;
    }
    //-------------------------------------------------------
    void Update()
    {
        // The offset is added in world space and the initial local angles are reused as world
        // angles, so an offset of (0,2,0) stays directly above the parent however the parent
        // turns.
        transform.position = transform.parent.position + _localPosition;
        transform.eulerAngles = _localRotation;
    }
    //-------------------------------------------------------
}

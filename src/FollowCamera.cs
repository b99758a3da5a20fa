/*
 * Keeps this object level with the main camera along z by passing the camera's z to SetZPosition
 * at start and again every frame, so it tracks a moving camera.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    //--------------------------------------------------------------------------
    private float _length;
    //--------------------------------------------------------------------------
    void Start()
    {
        transform.SetZPosition(Camera.main.transform.position.z);
    }
    //--------------------------------------------------------------------------
    void Update()
    {
        transform.SetZPosition(Camera.main.transform.position.z);
    }
    //--------------------------------------------------------------------------
}

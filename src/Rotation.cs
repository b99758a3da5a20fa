/*
 * Spins at Speed degrees per second; UI elements always turn about z, and other objects turn about
 * Axis in local space.
 */
using UnityEngine;
public class Rotation : MonoBehaviour
{
    public float Speed;
    public Vector3 Axis = Vector3.up;

    void Update()
    {
        if (transform is RectTransform) {
            transform.Rotate(0, 0, Speed * Time.deltaTime);
        } else {
            transform.Rotate(Axis * Speed * Time.deltaTime);
        }
    }
}	

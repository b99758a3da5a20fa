using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lane change of the physics car: slides the body to the lane at x = 1.5 * side and turns the
/// car by Tilt degrees toward it and back.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class SteerTween : MonoBehaviour
{
    public float Duration = 0.3f;
    public float Tilt = 10;

    public void Steer(int side)
    {
        GetComponent<Rigidbody>().DOMoveX(1.5f * side, Duration);
        transform.DOLocalRotate(new Vector3(0, Tilt * side, 0), Duration / 2).SetLoops(2, LoopType.Yoyo);
    }
}

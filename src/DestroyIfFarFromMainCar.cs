/*
 * Destroys its object once it is farther than _maxDistance from the main car's logic position.
 */
using UnityEngine;

public class DestroyIfFarFromMainCar : MonoBehaviour
{
    //-------------------------------------------------------------
    [SerializeField]
    private float _maxDistance = 100;
    //-------------------------------------------------------------
    private void LateUpdate () 
    {
        // Squared lengths avoid a square root: the default 100 compares against 10000.
        if ((MainCar.Instance.CurrentLogicPosition - transform.position).sqrMagnitude > _maxDistance * _maxDistance) {
            Destroy(gameObject);
        }
    }
    //-------------------------------------------------------------
}

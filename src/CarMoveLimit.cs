/*
 * Destroys the whole car once it is farther than _maxDistance from the main car's logic position,
 * comparing squared distances to skip the square root.
 */
using UnityEngine;

public class CarMoveLimit : MonoBehaviour {

    [SerializeField] private float _maxDistance = 100f;

    private void LateUpdate() {
        if ((MainCar.Instance.CurrentLogicPosition - transform.position).sqrMagnitude > _maxDistance * _maxDistance) {
            Destroy(GetComponentInParent<Car>().gameObject);
        }
    }
}

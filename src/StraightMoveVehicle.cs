/*
 * Moves the object along its forward direction at constant speed and destroys it once it is more
 * than _maxDistance from the main car.
 */
using UnityEngine;
public class StraightMoveVehicle : MonoBehaviour
{
    [SerializeField]
    private float _maxDistance = 200;
    [SerializeField]
    private float _speed = 30;

    
    //-------------------------------------------------------------
    void Start()
    {
        if (transform.rotation != Quaternion.identity)
        {
            // Any non-identity starting rotation halves the speed, so 30 becomes 15.
            _speed /= 2;
        }
    }
    //--------------------------------------------------------------    
    void Update () 
    {
        if ((MainCar.Instance.CurrentPosition - transform.position).sqrMagnitude > _maxDistance * _maxDistance)
        {
            Destroy(gameObject);
        }
        transform.Translate(transform.forward * _speed * Time.deltaTime, Space.World);
	}
    //------------------------------------------------------------
}

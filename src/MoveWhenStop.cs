/*
 * While the car is stopped, nudges this object along the car's forward axis by the input, clamped
 * per frame to MaxSpeed times deltaTime.
 */
using UnityEngine;

public class MoveWhenStop : MonoBehaviour
{
	[SerializeField] private CarMove _move;
	[SerializeField] private CarInput _input;
	
	private Car _car;

	private void Awake()
	{
		_car = GetComponentInParent<Car>();
	}

	private void Update()
	{
		if(_move.Speed > 0f)
			return;
		
		var moveStep = _move.MaxSpeed * Time.deltaTime;
		var addZ = Mathf.Clamp(_input.MoveWhenStop, -moveStep, moveStep);
		transform.Translate(_car.transform.forward * addZ, Space.World);
	}
}

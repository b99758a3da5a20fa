/*
 * While the blackboard "Stop" flag is set, pushes the body backwards each physics step as long as
 * it moves forward on z. The brake start and end handlers set and clear the flag.
 */
using UnityEngine;

public class StopForce : MonoBehaviour, IStartBrakeHandler, IEndBrakeHandler
{

	public float Force;


	void FixedUpdate() 
	{
		bool stop = GetComponent<Blackboard>().GetValue<bool>("Stop");
		if (stop)
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body.velocity.z > 0)
			{
				// The force is scaled by 10000 and by the step time, so braking strength is per
				// second.
				body.AddForce(Vector3.back * Force * 10000 * Time.deltaTime);
			}
		}
	}

	public void OnStartBrake()
	{
		GetComponent<Blackboard>().SetValue("Stop", true);
	}

	public void OnEndBrake()
	{
		GetComponent<Blackboard>().SetValue("Stop", false);
	}
}

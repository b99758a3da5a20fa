/*
 * Sets this transform's world rotation to the parent's rotation, with twice the wheel collider's
 * steer angle added about the parent's rotation axis.
 */
using UnityEngine;

public class SyncWithSteerAngle : MonoBehaviour 
{ 
	public WheelCollider targetCollider;


	void Update ()
	{
		if (targetCollider == null)
		{
			return;
		}

		Vector3 axe = this.transform.parent.up;
		float angle = 0;
		// Overwrites both the angle and the initial axis value with the parent's angle-axis form.
		this.transform.parent.rotation.ToAngleAxis( out angle, out axe );

		Quaternion rotation = Quaternion.AngleAxis( angle + ( targetCollider.steerAngle * 2 ) , axe );
        // A NaN result is skipped, leaving the previous rotation in place.
        if ( float.IsNaN( rotation.x ) == false )
        {
		    transform.rotation = rotation;
        }
	}
}

/*
 * Sets the attached Rigidbody's centre of mass to the Center transform's local position and fails
 * if either is missing.
 */
using UnityEngine;

public class SetCenterOfMass : Action
{
	public Transform Center;
	private Rigidbody _body;


	protected override void Awake()
	{
		base.Awake();
		_body = GetComponent<Rigidbody>();
	}


	public override ActionResult Process()
	{
		if (null == Center || null == _body)
		{
			return ActionResult.Fail;
		}

		// localPosition is relative to Center's parent, so it matches the body's local space only
		// when Center is a direct child.
		_body.centerOfMass = Center.localPosition;
		return ActionResult.Success;
	}
}

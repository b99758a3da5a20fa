/*
 * Resets a pooled object's direct children between uses. Awake records each child's local position
 * and rotation. Init passes through to every PoolObjectInitializer on each child, and Deinit calls
 * their Deinit, restores the recorded pose and stops any Rigidbody motion so the next use starts
 * from rest.
 */
using System.Collections.Generic;
using UnityEngine;


public class MainObject : MonoBehaviour, PoolObjectInitializer
{
	class Child
	{
		public GameObject obj;
		public Vector3 pos;
		public Quaternion rot;
	}

	List<Child> _children = new List<Child>();

	public void Init()
	{
		foreach (Child child in _children)
		{
			PoolObjectInitializer[] initializers = child.obj.GetComponents<PoolObjectInitializer>();
			foreach (PoolObjectInitializer init in initializers)
			{
				init.Init();
			}
		}
	}

	public void Deinit()
	{
		foreach (Child child in _children)
		{
			PoolObjectInitializer[] initializers = child.obj.GetComponents<PoolObjectInitializer>();
			foreach (PoolObjectInitializer init in initializers)
			{
				init.Deinit();
			}
			child.obj.transform.localPosition = child.pos;
			child.obj.transform.localRotation = child.rot;
			Rigidbody body = child.obj.GetComponent<Rigidbody>();
			if (body != null)
			{
				body.velocity = Vector3.zero;
				body.angularVelocity = Vector3.zero;
				body.angularDrag = 0;
			}
		}
	}

	void Awake()
	{
		// Only direct children are captured; grandchildren and this object itself are not reset.
		foreach (Transform child in transform)
		{
			Child c = new Child { obj = child.gameObject, pos = child.localPosition, rot = child.localRotation };
			_children.Add(c);
		}
	}
}

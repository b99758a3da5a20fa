/*
 * Returns Parent, or this object when no Parent is set, to the ObjectPool on the scene object
 * named Pool.
 */
using UnityEngine;

public class DestroyByPool : Action {
	public string Pool;
	public GameObject Parent;
		
	public override ActionResult Process() {
		var poolGameObject = GameObject.Find(Pool);
		ObjectPool poolObject = poolGameObject.GetComponent<ObjectPool>();
		if(Parent == null)
		{
			poolObject.Free(gameObject);
		}
		else
		{
			poolObject.Free(Parent);
		}
		return ActionResult.Success;
	}
}

using UnityEngine;
using System.Collections.Generic;




public class RenameLevelObject : Action
{
	private Queue<GameObject> _objects = new Queue<GameObject>();



    protected override void Awake()
    {
        base.Awake();
        blackboard.SetValue<Queue<GameObject>>("LoadedObjects", _objects);
    }

	
	public override ActionResult Process()
	{
		GameObject obj = blackboard.GetValue<GameObject>("LevelObject");
		int current = blackboard.GetValue<int>("LevelsLoaded");

		if (null == obj)
		{
			return ActionResult.Fail;
		}

		obj.name = obj.name + "_" + current;
		_objects.Enqueue(obj);

		return ActionResult.Success;
	}
}

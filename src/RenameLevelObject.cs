/*
 * Appends the current "LevelsLoaded" count to the name of the blackboard "LevelObject" and
 * enqueues the object in the queue shared as "LoadedObjects".
 */
using UnityEngine;
using System.Collections.Generic;




public class RenameLevelObject : Action
{
	private Queue<GameObject> _objects = new Queue<GameObject>();



    protected override void Awake()
    {
        base.Awake();
        // The same queue object that Process fills is published here, so readers see every
        // enqueue.
        blackboard.SetValue<Queue<GameObject>>("LoadedObjects", _objects);
    }

	
	public override ActionResult Process()
	{
		GameObject levelObject = blackboard.GetValue<GameObject>("LevelObject");
		int current = blackboard.GetValue<int>("LevelsLoaded");

		if (null == levelObject)
		{
			return ActionResult.Fail;
		}

		// Example: "Road" with 3 levels loaded becomes "Road_3".
		levelObject.name = levelObject.name + "_" + current;
		_objects.Enqueue(levelObject);

		return ActionResult.Success;
	}
}

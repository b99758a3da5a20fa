/*
 * Looks up the scene object named by blackboard Level and stores it as LevelObject. It fails when
 * no such object is found.
 */
using UnityEngine;

public class FindLevelGameObgect : Action {
	
	public override ActionResult Process() {
		string levelName = blackboard.GetValue<string>("Level");
		GameObject levelObject = GameObject.Find(levelName);
		if(levelObject != null) {
			blackboard.SetValue<GameObject>("LevelObject", levelObject);
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

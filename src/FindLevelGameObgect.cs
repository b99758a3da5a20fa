using UnityEngine;

public class FindLevelGameObgect : Action {
	
	public override ActionResult Process() {
		string levelName = blackboard.GetValue<string>("Level");
		GameObject gameObj = GameObject.Find(levelName);
		if(gameObj != null) {
			blackboard.SetValue<GameObject>("LevelObject", gameObj);
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}
}

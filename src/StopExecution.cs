/*
 * Stops the behaviour tree whose XML asset name equals "TreeToStop". When that value is null, it
 * stops every tree in trees.
 */
using UnityEngine;





public class StopExecution : Action 
{

	public override ActionResult Process()
	{
		string tree = blackboard.GetValue<string>("TreeToStop");
		if (tree != null)
		{
			// Dirty cast...
			foreach (BehaviourTree item in trees)
			{
				// Every item is cast to XmlBehaviorTree, and only the first tree with a matching
				// name is stopped.
				if (((XmlBehaviorTree)item).XmlTree.name == tree)
				{
					item.StopExecution();
					break;
				}
			}
		}
		else
		{
			foreach (BehaviourTree item in trees)
			{
				item.StopExecution();
			}
		}

		return ActionResult.Success;
	}
}

/*
 * Invokes the method named by blackboard "Message" on this object, or on it and its children when
 * Broadcast is set. A missing receiver raises no error.
 */
using UnityEngine;

public class SendMessage : Action 
{
	public bool Broadcast;


	public override ActionResult Process()
	{
		if (Broadcast)
		{
			BroadcastMessage(blackboard.GetValue<string>("Message"), SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessage(blackboard.GetValue<string>("Message"), SendMessageOptions.DontRequireReceiver);
		}

		return ActionResult.Success;
	}
}

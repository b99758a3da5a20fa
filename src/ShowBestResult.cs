using UnityEngine;

public class ShowBestResult : Action
{

	public override ActionResult Process()
	{
		GameObject distanceText = GameObject.FindGameObjectWithTag("Record");
		if (null == distanceText)
		{
			return ActionResult.Fail;
		}

		distanceText.SetActive(true);
		return ActionResult.Success;
	}

}

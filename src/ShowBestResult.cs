using UnityEngine;

public class ShowBestResult : Action
{

	public override ActionResult Process()
	{
		// The record text starts inactive, and a tag search finds active objects only.
		GameObject distanceText = System.Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), o => o.CompareTag("Record"));
		if (null == distanceText)
		{
			return ActionResult.Fail;
		}

		distanceText.SetActive(true);
		return ActionResult.Success;
	}

}

/*
 * Ends the "GameSession" logged event and activates the game-over UI. If Ui is unassigned it fails
 * and touches neither.
 */
using UnityEngine;




public class ShowGameOverUI : Action
{
	public GameObject Ui;
    private FlurryLogEvent _flurry;

    protected override void Awake()
    {
        base.Awake();
        _flurry = GetComponent<FlurryLogEvent>();
    }

	public override ActionResult Process()
	{
		if (null == Ui)
		{
			return ActionResult.Fail;
		}

        _flurry.EndLogEvent("GameSession");
		Ui.SetActive(true);
		return ActionResult.Success;
	}
}

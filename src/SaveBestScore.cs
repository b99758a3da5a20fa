/*
 * Logs the session distance. When the distance beats the stored best, it stores it and fades in a
 * "New Record" label on the object named "TopKm". Returns Success only for a new record and Fail
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;



/// <summary>
/// Сохраняет лучший результат игрока.
/// </summary>
public class SaveBestScore : Action
{
    private FlurryLogEvent _flurry;


    protected override void Awake()
    {
        base.Awake();
        _flurry = GetComponent<FlurryLogEvent>();
    }


	public override ActionResult Process()
	{
		float current = DistanceManager.Instance.CurrentDistance;
        _flurry.LogEvent("SessionDistance", new Dictionary<string,string>{ { "Km", current.ToString() } });

        float best = DistanceManager.Instance.BestDistance;
		// A distance equal to the best is not a record.
		if (current > best)
		{
			DistanceManager.Instance.BestDistance = current;
            UnityEngine.UI.Text recordText = GameObject.Find( "TopKm" ).GetComponent<UnityEngine.UI.Text>();
            // "F1" gives one decimal place: 12.345 shows as "New Record 12.3".
            recordText.text = "New Record " + current.ToString( "F1" );
            // DOTween fades the text alpha to 1 over half a second.
            recordText.DOFade( 1.0f, 0.5f );

            return ActionResult.Success;
        }
        else
        {
            return ActionResult.Fail;
        }
    }
}

/*
 * Adds the blackboard "Scores" value to the stored coin total, flushes PlayerPrefs and logs the
 * amount earned.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Сохраняет количество монет игрока.
/// </summary>
public class SaveCoins : Action
{
    private FlurryLogEvent _flurry;


    protected override void Awake()
    {
        base.Awake();
        _flurry = GetComponent<FlurryLogEvent>();
    }


    public override ActionResult Process()
    {
        int now = CoinsManager.Instance.Coins;
        int earn = blackboard.GetValue<int>("Scores");
        // The earnings are added, and the "EarnCoins" event is logged, even when the amount is
        // zero.
        now += earn;
        CoinsManager.Instance.Coins = now;
        // Writes pending PlayerPrefs changes to disk.
        PlayerPrefs.Save();

        _flurry.LogEvent("EarnCoins", new Dictionary<string, string> { { "Coins", earn.ToString() } });
        return ActionResult.Success;
    }
}

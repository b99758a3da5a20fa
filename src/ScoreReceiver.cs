using UnityEngine;

/// <summary>
/// Adds collected coins to the blackboard value "Scores".
/// </summary>
[RequireComponent(typeof(Blackboard))]
public class ScoreReceiver : BroadcastInputModule<IScoreEventHandler>, IScoreEventHandler
{
    public void OnScore(int count)
    {
        var blackboard = GetComponent<Blackboard>();
        blackboard.SetValue("Scores", blackboard.GetValue<int>("Scores") + count);
    }

    public override void Process()
    {
    }
}

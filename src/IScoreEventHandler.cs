/*
 * Event-system handler that is told of scoring, with an integer count.
 */
using UnityEngine.EventSystems;

public interface IScoreEventHandler : IEventSystemHandler
{
    void OnScore(int count);
}

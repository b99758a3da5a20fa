/*
 * Event-system handler called once play starts.
 */
using UnityEngine.EventSystems;

public interface IStartPlayEventHandler : IEventSystemHandler
{
    void OnStartPlay();
}

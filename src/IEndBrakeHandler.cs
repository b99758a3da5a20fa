/*
 * Event-system handler called when braking ends; as an IEventSystemHandler it can be targeted
 * through ExecuteEvents.
 */
using UnityEngine.EventSystems;

public interface IEndBrakeHandler : IEventSystemHandler
{
    void OnEndBrake();
}

/*
 * Event-system handler called when braking starts; it pairs with IEndBrakeHandler.
 */
using UnityEngine.EventSystems;

public interface IStartBrakeHandler : IEventSystemHandler
{
    void OnStartBrake();
}

/*
 * Runs the given functor on every GameObject registered as a receiver for handler type T, passing
 * the same event data to each through Unity's ExecuteEvents.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public static class BroadcastExecuteEvents
{
    public static void Execute<T>(BaseEventData eventData, ExecuteEvents.EventFunction<T> functor)
        where T : IEventSystemHandler
    {
        IList<GameObject> handlersForEvent = BroadcastReceivers.GetHandlersForEvent<T>();
        // With no receivers registered for T, nothing runs.
        if (handlersForEvent == null)
        {
            return;
        }
        
        foreach (GameObject go in handlersForEvent)
        {
            ExecuteEvents.Execute<T>(go, eventData, functor);
        }
    }
}

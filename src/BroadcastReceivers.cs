/*
 * Keeps one static registry of GameObjects per handler interface type, shared by every caller.
 * Registering adds to a list that is created on first use. Unregistering removes one entry and
 * drops the type once its list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects that receive broadcast events, by handler interface.
/// </summary>
public static class BroadcastReceivers
{
    private static readonly Dictionary<Type, IList<GameObject>> _receivers = new Dictionary<Type, IList<GameObject>>();

    public static void RegisterBroadcastReceiver<T>(GameObject go)
    {
        IList<GameObject> list;
        if (!_receivers.TryGetValue(typeof(T), out list))
        {
            list = new List<GameObject>();
            _receivers.Add(typeof(T), list);
        }
        // Duplicates are not checked, so registering an object twice adds it twice and takes two
        // unregisters to clear.
        list.Add(go);
    }

    public static void UnregisterBroadcastReceiver<T>(GameObject go)
    {
        IList<GameObject> list;
        if (_receivers.TryGetValue(typeof(T), out list))
        {
            list.Remove(go);
            if (list.Count == 0)
            {
                // Dropping the empty list makes GetHandlersForEvent return null for T again, not
                // an empty list.
                _receivers.Remove(typeof(T));
            }
        }
    }

    /// <summary>
    /// Returns null when nothing is registered for T.
    /// </summary>
    public static IList<GameObject> GetHandlersForEvent<T>()
    {
        IList<GameObject> list;
        _receivers.TryGetValue(typeof(T), out list);
        return list;
    }
}

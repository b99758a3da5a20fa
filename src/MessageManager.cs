/*
 * Keeps one combined delegate per event name in static dictionaries. AddListener overloads combine
 * handlers into it and RemoveListener takes them out. Broadcast walks the combined delegate and
 * calls each Callback<T> listener. Cleanup is hooked to active scene changes and trims the stored
 * listeners, except for names marked permanent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Named-event bus. When the active scene changes, listeners of events not marked permanent are
/// dropped unless they belong to the new scene.
/// </summary>
public class MessageManager
{
    /// <summary>
    /// All state is static, so this instance holds nothing of its own.
    /// </summary>
    public static readonly MessageManager Instance = new MessageManager();

    private static Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();
    private static HashSet<string> _permanent = new HashSet<string>();

    static MessageManager()
    {
        // Runs once, when the class is first used, so Cleanup only starts following scene changes
        // from then on.
        SceneManager.activeSceneChanged += Cleanup;
    }

    private MessageManager()
    {
    }

    public static void MarkAsPermanent(string name)
    {
        _permanent.Add(name);
    }

    public static void AddListener(string name, Callback handler)
    {
        Add(name, handler);
    }

    public static void AddListener<T>(string name, Callback<T> handler)
    {
        Add(name, handler);
    }

    public static void AddListener<T, U>(string name, Callback<T, U> handler)
    {
        Add(name, handler);
    }

    public static void AddListener<T, U, V>(string name, Callback<T, U, V> handler)
    {
        Add(name, handler);
    }

    public static void RemoveListener(string name, Callback handler)
    {
        Remove(name, handler);
    }

    public static void RemoveListener<T>(string name, Callback<T> handler)
    {
        Remove(name, handler);
    }

    public static void RemoveListener<T, U>(string name, Callback<T, U> handler)
    {
        Remove(name, handler);
    }

    public static void RemoveListener<T, U, V>(string name, Callback<T, U, V> handler)
    {
        Remove(name, handler);
    }

    public static void Broadcast<T>(string name, T arg)
    {
        Send(name, arg, null, true);
    }

    /// <summary>
    /// Reaches only listeners that are components of target.
    /// </summary>
    public static void Broadcast<T>(string name, T arg, GameObject target)
    {
        Send(name, arg, target, false);
    }

    private static void Send<T>(string name, T arg, GameObject target, bool all)
    {
        Delegate listeners;
        if (!_listeners.TryGetValue(name, out listeners))
        {
            return;
        }
        // Each listener is checked on its own, so one combined entry can mix listeners of several
        // types and targets.
        foreach (Delegate listener in listeners.GetInvocationList())
        {
            // Only listeners of the matching Callback<T> type are called. A Callback or
            // Callback<T, U> stored under the same name is skipped without notice.
            var callback = listener as Callback<T>;
            var component = listener.Target as Component;
            // With a target, a listener whose Target is not a Component, such as a static method,
            // never receives the event.
            if (callback != null && (all || (component != null && component.gameObject == target)))
            {
                callback(arg);
            }
        }
    }

    private static void Add(string name, Delegate handler)
    {
        Delegate listeners;
        _listeners.TryGetValue(name, out listeners);
        // Combine with a null first argument returns the handler itself, which creates the entry.
        // Adding the same handler twice makes it run twice per broadcast.
        _listeners[name] = Delegate.Combine(listeners, handler);
    }

    private static void Remove(string name, Delegate handler)
    {
        Delegate listeners;
        if (!_listeners.TryGetValue(name, out listeners))
        {
            return;
        }
        // Remove takes out one occurrence and gives null once none are left, so the name's key is
        // deleted.
        listeners = Delegate.Remove(listeners, handler);
        if (listeners == null)
        {
            _listeners.Remove(name);
        }
        else
        {
            _listeners[name] = listeners;
        }
    }

    /// <summary>
    /// Runs after the new scene's objects have enabled, so their listeners are kept.
    /// </summary>
    private static void Cleanup(Scene from, Scene to)
    {
        // The keys are copied because the loop removes and replaces dictionary entries.
        foreach (string name in new List<string>(_listeners.Keys))
        {
            if (_permanent.Contains(name))
            {
                continue;
            }
            Delegate kept = null;
            foreach (Delegate listener in _listeners[name].GetInvocationList())
            {
                var component = listener.Target as Component;
                // A listener is kept only if it is a component of an object in the new scene. For
                // example, a listener on a Launcher object is dropped when "main" becomes active,
                // unless its name is permanent.
                if (component != null && component.gameObject.scene == to)
                {
                    kept = Delegate.Combine(kept, listener);
                }
            }
            if (kept == null)
            {
                _listeners.Remove(name);
            }
            else
            {
                _listeners[name] = kept;
            }
        }
    }
}

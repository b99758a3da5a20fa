/*
 * A thin forwarder from inspector-callable methods to the analytics singleton, fetched in Awake.
 * UI events use it to log plain, parameterised or timed events.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;

public class FlurryLogEvent : MonoBehaviour
{
    private IAnalytics _service;

    private void Awake()
    {
        _service = MonoSingleton<Flurry>.Instance;
    }

    public void LogEvent(string name)
    {
        _service.LogEvent(name);
        
    }

    public void LogEvent(string name, Dictionary<string, string> parameters)
    {
        _service.LogEvent(name, parameters);
    }

    public void BeginLogEvent(string name)
    {
        _service.BeginLogEvent(name);
    }

    public void EndLogEvent(string name)
    {
        _service.EndLogEvent(name);
    }
}

/*
 * Times a GarageSession analytics event that begins when this object is enabled and ends when it
 * is disabled.
 */
using UnityEngine;

using Analytics;

public class FlurryGarageLifetime : MonoBehaviour
{
    private IAnalytics _flurry;

    private void Awake()
    {
        _flurry = MonoSingleton<Flurry>.Instance;
    }

    private void OnEnable()
    {
        _flurry.BeginLogEvent("GarageSession");
    }

    private void OnDisable()
    {
        _flurry.EndLogEvent("GarageSession");
    }
}

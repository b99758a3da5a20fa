/*
 * Starts the analytics session on Awake using both platform API keys from the inspector, with full
 * logging enabled.
 */
using Analytics;
using UnityEngine;

public class FlurryInit : MonoBehaviour
{

    [SerializeField] private string _iosApiKey = string.Empty;
    [SerializeField] private string _androidApiKey = string.Empty;

    private void Awake()
    {
        var flurry = MonoSingleton<Flurry>.Instance;
        flurry.SetLogLevel(LogLevel.All);
        flurry.StartSession(_iosApiKey, _androidApiKey);
    }
}

/*
 * Logs a message prefixed with the owner's DebugPrefix, but only while the owner's ShowDebugLog is
 * true.
 */
using UnityEngine;

public static class DebugExtension
{
    public static void Log(this IDebugExtension owner, string message)
    {
        if (owner.ShowDebugLog)
        {
            Debug.Log(owner.DebugPrefix + ": " + message);
        }
    }
}

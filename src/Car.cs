/*
 * Marks the car as crashed and calls Crash with the reason on every ICrashEventHandler under it,
 * including those on inactive children; any later call does nothing.
 */
using UnityEngine;

public class Car : MonoBehaviour {

    public bool IsCrashed { get; private set; }

    public void Crash(CrashReason reason) {
        if (IsCrashed == false) {
            IsCrashed = true;
            var crashHandlers = GetComponentsInChildren<ICrashEventHandler>(true);
            foreach (var handler in crashHandlers) {
                handler.Crash(reason);
            }
        }
    }
}

/// <summary>
/// Cause of a crash as passed to ICrashEventHandler.Crash: train, car accident, or pit.
/// </summary>
public enum CrashReason
{
    TrainFlatten,
    CarAccident,
    Pit
}

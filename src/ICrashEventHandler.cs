/// <summary>
/// Receives a crash notification together with its CrashReason.
/// </summary>
public interface ICrashEventHandler
{
    void Crash(CrashReason reason);
}

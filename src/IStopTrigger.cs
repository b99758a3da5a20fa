/// <summary>
/// Exposes a read-only flag that says whether to stop.
/// </summary>
public interface IStopTrigger {
    bool ShouldStop { get; }
}

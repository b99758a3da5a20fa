/// <summary>
/// Exposes whether debug logging is on and a debug prefix string.
/// </summary>
public interface IDebugExtension
{
    bool ShowDebugLog { get; }
    string DebugPrefix { get; }
}

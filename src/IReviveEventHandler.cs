/// <summary>
/// Receives the revive event through its parameterless Revive method.
/// </summary>
public interface IReviveEventHandler
{
    void Revive();
}

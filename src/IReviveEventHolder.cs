/// <summary>
/// Declares the same parameterless Revive method as IReviveEventHandler, but as a separate
/// interface.
/// </summary>
public interface IReviveEventHolder
{
    void Revive();
}

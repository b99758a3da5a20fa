/// <summary>
/// Base class for powerup effects. Start and End set IsActive, run the subclass hook, and then
/// raise Started or Ended. Reset only clears IsActive, with no hook and no event.
/// </summary>
public abstract class PowerupEffect
{
    public bool IsActive { get; private set; }

    public event PowerupEffectEventHandler Started;
    public event PowerupEffectEventHandler Ended;

    public void Start()
    {
        IsActive = true;
        OnStart();
        if (Started != null) Started();
    }

    public void End()
    {
        IsActive = false;
        OnEnd();
        if (Ended != null) Ended();
    }

    public void Reset()
    {
        IsActive = false;
    }

    protected virtual void OnStart() { }
    protected virtual void OnEnd() { }
}

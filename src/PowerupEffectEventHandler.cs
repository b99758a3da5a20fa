/// <summary>
/// Parameterless void delegate for powerup effect events.
/// </summary>
public delegate void PowerupEffectEventHandler();

/// <summary>
/// Adds no action of its own; CoinsValueByPowerup sets the base to 2 from its events.
/// </summary>
public class PECoinsX2 : PowerupEffect
{
}

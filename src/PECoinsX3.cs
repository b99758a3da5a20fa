/// <summary>
/// Adds no action of its own; CoinsValueByPowerup sets the base to 3 from its events.
/// </summary>
public class PECoinsX3 : PowerupEffect
{
}

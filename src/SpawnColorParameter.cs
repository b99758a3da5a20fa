/// <summary>
/// A spawn parameter that carries a ColorScheme; Colorization.OnSpawn reads it to force that scheme
/// in place of a random one.
/// </summary>
public class SpawnColorParameter : ISpawnParameter
{
    public SpawnColorParameter(ColorScheme color)
    {
        Color = color;
    }

    public ColorScheme Color { get; private set; }
}

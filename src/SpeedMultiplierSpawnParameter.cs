/// <summary>
/// A spawn parameter carrying a factor that CarMove and CarStop apply to speeds and rates.
/// </summary>
public class SpeedMultiplierSpawnParameter : ISpawnParameter {

    public SpeedMultiplierSpawnParameter(float multiplier) {
        Multiplier = multiplier;
    }

    public float Multiplier { get; private set; }
}

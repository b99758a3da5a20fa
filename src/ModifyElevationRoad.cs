/// <summary>
/// A spawn parameter that tells CarElevation whether to follow the main-car road profile.
/// </summary>
public class ModifyElevationRoad : ISpawnParameter {

    public ModifyElevationRoad(bool useMainCarRoad) {
        UseMainCarRoad = useMainCarRoad;
    }

    public bool UseMainCarRoad { get; private set; }
}

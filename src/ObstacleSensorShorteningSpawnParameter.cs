/// <summary>
/// A marker spawn parameter: its presence makes ObstacleSensor switch to its cortage collider.
/// </summary>
public class ObstacleSensorShorteningSpawnParameter : ISpawnParameter {

}

/// <summary>
/// Marker of the values a spawner hands to a spawned object through SpawnParameters.
/// </summary>
public interface ISpawnParameter
{
}

/// <summary>
/// Receives a SpawnParameters value through OnSpawn.
/// </summary>
public interface ISpawnParametersReciever
{
    void OnSpawn(SpawnParameters parameters);
}

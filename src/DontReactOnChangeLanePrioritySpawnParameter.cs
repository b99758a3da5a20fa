/// <summary>
/// Data-free marker spawn parameter; PoliceAlarmStop removes itself when it receives one.
/// </summary>
public class DontReactOnChangeLanePrioritySpawnParameter : ISpawnParameter
{
}

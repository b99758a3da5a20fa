/*
 * Event-system handler asked to spawn, given the prefab as a string.
 */
using UnityEngine.EventSystems;

public interface ISpawn: IEventSystemHandler
{
    void OnSpawn(string prefab);
}

/*
 * Repeatedly waits a random time between Min and Max, then sends OnSpawn(Prefab) to the ISpawn
 * handlers on this object. A FirstSpawnMin of -1 makes the first delay use Min and Max too.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;


public class RandomTimerSpawn : MonoBehaviour
{
	public float Min;
	public float Max;
	public float FirstSpawnMin = -1;
	public float FirstSpawnMax = -1;

	public string Prefab;

	void OnEnable()
	{
		if (FirstSpawnMin == -1)
		{
			StartCoroutine(Spawn(Random.Range(Min, Max)));
		}
		else
		{
			StartCoroutine(Spawn(Random.Range(FirstSpawnMin, FirstSpawnMax)));
		}
	}

	IEnumerator Spawn(float time)
	{
		yield return new WaitForSeconds(time);
		ExecuteEvents.Execute<ISpawn>(gameObject, null, delegate(ISpawn i, BaseEventData d)
		{
			i.OnSpawn(Prefab);
		});
		StartCoroutine(Spawn(Random.Range(Min, Max)));
	}
}

/*
 * Spawns the prefab at carIndex at CarPos, parented to this object; an index past the list's end
 * spawns nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarageCarInit : MonoBehaviour
{
	public Transform CarPos;
	public List<GameObject> CarPrefabs;

	void Init(int carIndex)
	{
		if(CarPrefabs.Count <= carIndex)
			return;

		GameObject car = Instantiate(CarPrefabs[carIndex], CarPos.position, CarPos.rotation);
		car.transform.parent = transform;
	}
}

using System.Collections.Generic;
using UnityEngine;

public class GarageCarInit : MonoBehaviour
{
	public Transform CarPos;
	public List<GameObject> CarPrefabs;

	/// <summary>
	/// An index past the end of the list spawns nothing.
	/// </summary>
	void Init(int pos)
	{
		if(CarPrefabs.Count <= pos)
			return;

		GameObject car = Instantiate(CarPrefabs[pos], CarPos.position, CarPos.rotation);
		car.transform.parent = this.gameObject.transform;
	}
}

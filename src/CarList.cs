/*
 * Picks a car prefab at random, where each element's chance is its weight divided by the sum of
 * all weights.
 */
using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName = "CarList", menuName = "Custom/CarList")]
public class CarList : ScriptableObject
{
	public ListElement[] Elements;

	public GameObject GetRandomCar ()
	{
		int index = GetRandomIndex();
		return Elements[index].Prefab;
	}

	private int GetRandomIndex ()
	{
		float randomRange = Elements.Sum(element => element.RandomizerWeight);
		
		float randomValue = Random.Range(0, randomRange);

		for (int i = 0; i < Elements.Length; i++)
		{
			// Walks the cumulative weights. With weights 1 and 3 and a draw of 2.5, element 0
			// fails, the draw drops to 1.5, and element 1 wins.
			if (Elements[i].RandomizerWeight > randomValue)
			{
				return i;
			}
			randomValue -= Elements[i].RandomizerWeight;
		}
		// Reached when the draw equals the full total.
		return Elements.Length - 1;
	}

	[System.Serializable]
	public class ListElement
	{
		public GameObject Prefab;
		public float RandomizerWeight;
	}
}

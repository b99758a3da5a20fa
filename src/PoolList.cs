/*
 * Asset listing prefab names with weights; GetRandomPool picks one name at random, with
 * probability proportional to its weight.
 */
using UnityEngine;
using System;
using System.Linq;

[CreateAssetMenu(fileName = "PoolList", menuName = "Custom/PoolList")]
public class PoolList : ScriptableObject
{
    [Serializable]
    public class ListElement
    {
        public string Prefab;
        public float RandomizerWeight;
    }
    public ListElement[] Elements;

    public string GetRandomPool()
    {
        var index = GetRandomIndex();

        return Elements[index].Prefab;
    }

    /// <summary>
    /// Walks the weights subtracting as it goes: with weights 1 and 3 and rand 2.5, element 0
    /// fails, rand becomes 1.5, and element 1 wins because 3 &gt; 1.5.
    /// </summary>
    private int GetRandomIndex()
    {
        var sum = Elements.Sum(element => element.RandomizerWeight);
        var rand = UnityEngine.Random.Range(0, sum);

        for (var i = 0; i < Elements.Length; i++)
        {
            if (Elements[i].RandomizerWeight > rand)
                return i;

            rand -= Elements[i].RandomizerWeight;
        }

        // Float Random.Range can return sum itself, which no element exceeds, so the last element
        // is used.
        return Elements.Length - 1;
    }
}

/*
 * Picks a PowerupItem from an asset list at random, with each element's chance proportional to its
 * RandomizerWeight.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "PowerupList", menuName = "Custom/PowerupList")]
public class PowerupList : ScriptableObject
{
    [System.Serializable]
    public class ListElement
    {
        public PowerupItem Powerup;
        public float RandomizerWeight;
    }

    public ListElement[] Elements;

    public PowerupItem GetRandomElement()
    {
        int Index = GetRandomIndex();
        return Elements[Index].Powerup;
    }

    private int GetRandomIndex()
    {
        float Sum = Elements.Sum(element => element.RandomizerWeight);
        // The draw is uniform over the total weight, so each element owns a slice as wide as its
        // weight.
        float RandomValue = Random.Range(0f, Sum);

        // With weights 2 and 2 and a draw of 3, element 0 fails (2 > 3 is false) and leaves 1,
        // then element 1 wins (2 > 1); a zero weight can never win.
        for (int i = 0; i < Elements.Length; ++i)
        {
            if (Elements[i].RandomizerWeight > RandomValue)
            {
                return i;
            }

            RandomValue -= Elements[i].RandomizerWeight;
        }

        // Reached when the draw equals Sum, since Random.Range includes its maximum and every
        // strict comparison then fails.
        return Elements.Length - 1;
    }
}

/*
 * Picks a ColorScheme from an asset list at random, with each element's chance proportional to its
 * RandomizerWeight.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "ColorSchemeList", menuName = "Custom/ColorSchemeList")]
public class ColorSchemeList : ScriptableObject
{
    [System.Serializable]
    public class ListElement
    {
        public ColorScheme Scheme;
        public float RandomizerWeight;
    }

    public ListElement[] Elements;

    public ColorScheme GetRandomScheme()
    {
        int Index = GetRandomIndex();
        return Elements[Index].Scheme;
    }

    private int GetRandomIndex()
    {
        // The draw is uniform over the total weight, so each element owns a slice as wide as its
        // weight.
        float Sum = Elements.Sum(element => element.RandomizerWeight);
        float RandomValue = Random.Range(0f, Sum);

        // With weights 1 and 3 and a draw of 2.5, element 0 fails (1 > 2.5 is false) and leaves
        // 1.5, then element 1 wins (3 > 1.5); a zero weight can never win.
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

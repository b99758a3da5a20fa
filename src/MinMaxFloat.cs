/*
 * A serializable float range whose Random returns a uniform value between Min and Max, with both
 * ends included.
 */
using UnityEngine;

[System.Serializable]
public struct MinMaxFloat
{
    public float Min;
    public float Max;

    public float Random()
    {
        return UnityEngine.Random.Range(Min, Max);
    }
}

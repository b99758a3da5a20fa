/*
 * Asset holding the garage car entries that the garage generator and selector read.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CarInfoList", menuName = "Create CarInfoList")]
public class CarInfoList : ScriptableObject
{
    public CheckGarageCar[] Cars;
}

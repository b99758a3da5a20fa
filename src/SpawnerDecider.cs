/*
 * On each enable, activates either all left spawners or all right ones with equal odds and
 * disables the other side.
 */
using UnityEngine;

public class SpawnerDecider : MonoBehaviour
{
    //-------------------------------------------------------------
    public GameObject[] LeftSpawners;
    public GameObject[] RightSpawners;
    //------------------------------------------------------------
    void OnEnable()
    {
        // Range(0, 2) on ints yields only 0 or 1.
        bool enableLeft =
            Random.Range(0, 2) == 0;
        foreach (GameObject go in RightSpawners)
        {
            go.SetActive(!enableLeft);
        }
        foreach (GameObject go in LeftSpawners)
        {
            go.SetActive(enableLeft);
        }
    }
}

/*
 * On Awake, stores GarageCar_1 as 1 in PlayerPrefs and saves it.
 */
using UnityEngine;

public class UnlockFirstCar : MonoBehaviour {
    private void Awake()
    {
        PlayerPrefs.SetInt("GarageCar_1", 1);
        PlayerPrefs.Save();
    }
}

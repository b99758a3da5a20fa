/*
 * Spawns the car prefab picked by the saved SelectedCar index at this object's pose and moves this
 * object under that car.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarInstantiator : MonoBehaviour {

    public List<GameObject> Prefs;
    void Awake()
    {
            int index = PlayerPrefs.GetInt("SelectedCar", 0);
            // An index past the end of the list falls back to the first car.
            if (index >= Prefs.Count)
            {
                index = 0;
            }
            var car = Instantiate(Prefs[index], transform.position, transform.rotation);
            transform.parent = car.transform;
    }
}

/*
 * Spawns the main-car prefab whose resource name starts with the saved SelectedCar number plus a
 * space, such as "3 " for car 3.
 */
using TypeSafe;
using UnityEngine;

public class CarLoader : MonoBehaviour
{
    private void Awake()
    {
        var carResources = SRResources.MainCars.GetContents<GameObject>();
        var carNum = PlayerPrefs.GetInt("SelectedCar");
        Resource<GameObject> car = carResources.Find(prefabResource => prefabResource.Name.StartsWith(carNum + " "));
        Instantiate(car.Load());
    }
}

/*
 * A garage slot that spawns, as its child, either the car prefab or a locked placeholder,
 * depending on whether the car counts as opened. Ownership is read from PlayerPrefs under the car
 * prefab's name, the same key ClosedCar writes on purchase. ClosedCar then sends Refresh upward,
 * which re-runs Start.
 */
using UnityEngine;

public class CheckGarageCar : MonoBehaviour
{
    public GameObject Car;
    public GameObject ClosedCar;
    public int Coins;
    public float Real;

    public string CarName;
    public AudioClip UnlockSound;

    public string InAppId;

    public bool opened;

    // Use this for initialization
    private void Start()
    {
        var isOpened = IsOpened();

        if (isOpened)
        {
            var car = Instantiate(Car, transform.position, transform.rotation);
            car.transform.parent = transform;
        }
        else
        {
            var closedCarObject = Instantiate(ClosedCar, transform.position, transform.rotation);
            closedCarObject.transform.parent = transform;
            var closedCar = closedCarObject.GetComponent<ClosedCar>();
            // The placeholder takes its prices from this slot; ClosedCar only displays and charges
            // what it is given.
            closedCar.Coins = Coins;
            closedCar.Real = Real;
        }
    }

    /// <summary>
    /// Counts as opened when the inspector flag is set, for one specific prefab name, or when the
    /// stored value is 1. A missing key reads as 0, which means locked.
    /// </summary>
    public bool IsOpened()
    {
        if (opened)
            return true;
        if (Car.name == "GarageCar_1_NIMI")
        {
            return true;
        }
        return PlayerPrefs.GetInt(Car.name) == 1;
    }

    /// <summary>
    /// Called by name through SendMessageUpwards from ClosedCar. It spawns a new child and leaves
    /// any existing children in place.
    /// </summary>
    private void Refresh()
    {
        Start();
    }
}

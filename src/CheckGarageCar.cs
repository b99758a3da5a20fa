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
        var opened = IsOpened();

        if (opened)
        {
            var p = Instantiate(Car, transform.position, transform.rotation);
            p.transform.parent = transform;
        }
        else
        {
            var cc = Instantiate(ClosedCar, transform.position, transform.rotation);
            cc.transform.parent = transform;
            var c = cc.GetComponent<ClosedCar>();
            c.Coins = Coins;
            c.Real = Real;
        }
    }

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

    private void Refresh()
    {
        Start();
    }
}

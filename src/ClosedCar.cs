/*
 * A locked-car placeholder that shows its price and lets the player buy the car with coins.
 * CheckGarageCar sets Coins and Real right after instantiating it, before Start fills in the
 * labels. A purchase deducts the coins and marks the parent slot's car prefab name as owned in
 * PlayerPrefs. It then logs an analytics event, asks the parent slot to Refresh, and destroys
 * itself.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;
using UnityEngine.UI;

public class ClosedCar : MonoBehaviour
{
    public Text CostUi;
    public Text RealCostUi;

    private IAnalytics _flurry;

    public int Coins { get; set; }
    public float Real { get; set; }

    private void Awake()
    {
        _flurry = MonoSingleton<Flurry>.Instance;
    }

    // Use this for initialization
    private void Start()
    {
        if (CostUi != null)
        {
            UpdateCost();
        }

        if (RealCostUi != null)
        {
            UpdateRealCost();
        }
    }

    private void UpdateCost()
    {
        CostUi.text = string.Format("{0} Coins", Coins);
    }

    private void UpdateRealCost()
    {
        // Shows at most one decimal place: 2.5 displays as 2.5 and 3 as 3.
        RealCostUi.text = string.Format("{0:0.#} Coins", Real);
    }

    public void TryUnlock()
    {
        var coins = CoinsManager.Instance.Coins;
        // An exact balance is enough. With fewer coins, the call does nothing.
        if (Coins <= coins)
        {
            coins = coins - Coins;
            CoinsManager.Instance.Coins = coins;

            // This key has to match the prefab name that CheckGarageCar.IsOpened reads.
            var key = transform.parent.GetComponent<CheckGarageCar>().Car.name;
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();

            _flurry.LogEvent("BuyCar", new Dictionary<string, string>() {{"CarName", key}});
            SendMessageUpwards("Refresh");
            Destroy(gameObject);
        }
    }
}

/*
 * Sets a coin's Value, and which multiplier model is shown, from the coin multiplier powerup
 * effects. The x2, x3 and x5 effects set a base pile size, and the end of any of them resets it to
 * 1. While the x7 effect runs it overrides that base. Start subscribes and then replays any effect
 * that is already active, so a coin created mid-powerup takes the current value. If no effect is
 * active, ChangeValue is never called and the coin keeps its authored Value and views.
 */
using UnityEngine;

public class CoinsValueByPowerup : MonoBehaviour
{
    public GameObject X1View;
    public GameObject X2View;
    public GameObject X3View;
    public GameObject X5View;

    public GameObject X7View;
    /// <summary>
    /// While true, CurrentPileSize is forced to 7. The base size is still tracked, so it comes back
    /// when x7 ends.
    /// </summary>
    private bool x7SantaEnabled;

    public int CurrentPileSize { get; private set; }

    /// <summary>
    /// Base multiplier from the x2, x3 and x5 effects, kept apart from the x7 override.
    /// </summary>
    private int _normalPileSize = 1;

    void Start()
    {
        var x2 = PowerupManager.Instance.GetPowerupEffect<PECoinsX2>();
        var x3 = PowerupManager.Instance.GetPowerupEffect<PECoinsX3>();
        var x5 = PowerupManager.Instance.GetPowerupEffect<PECoinsX5>();
        var x7 = PowerupManager.Instance.GetPowerupEffect<PECoinsX7>();
        x2.Started += CoinsX2Effect_Started;
        x3.Started += CoinsX3Effect_Started;
        x5.Started += CoinsX5Effect_Started;
        x7.Started += CoinsX7Effect_Started;

        x2.Ended += CoinsEffect_Ended;
        x3.Ended += CoinsEffect_Ended;
        x5.Ended += CoinsEffect_Ended;
        x7.Ended += CoinsX7Effect_Ended;

        // The final value is the same whatever order these run in, because x7 wins whenever its
        // flag is set.
        if (x7.IsActive)
            CoinsX7Effect_Started();

        if (x2.IsActive)
            CoinsX2Effect_Started();

        if (x3.IsActive)
            CoinsX3Effect_Started();

        if (x5.IsActive)
            CoinsX5Effect_Started();
    }

    void OnDestroy()
    {
        var x2 = PowerupManager.Instance.GetPowerupEffect<PECoinsX2>();
        var x3 = PowerupManager.Instance.GetPowerupEffect<PECoinsX3>();
        var x5 = PowerupManager.Instance.GetPowerupEffect<PECoinsX5>();
        var x7 = PowerupManager.Instance.GetPowerupEffect<PECoinsX7>();
        x2.Started -= CoinsX2Effect_Started;
        x3.Started -= CoinsX3Effect_Started;
        x5.Started -= CoinsX5Effect_Started;
        x7.Started -= CoinsX7Effect_Started;

        x2.Ended -= CoinsEffect_Ended;
        x3.Ended -= CoinsEffect_Ended;
        x5.Ended -= CoinsEffect_Ended;
        x7.Ended -= CoinsX7Effect_Ended;
    }

    private void ChangeValue(int value)
    {
        _normalPileSize = value;
        // Example: with x3 active the base is 3. When x7 starts, CurrentPileSize becomes 7. When
        // x7 ends, ChangeValue(3) restores 3.
        CurrentPileSize = x7SantaEnabled ? 7 : _normalPileSize;
        GetComponent<Coin>().Value = CurrentPileSize;
        // Exactly one view is active for each of the values 1, 2, 3, 5 and 7.
        X1View.SetActive(CurrentPileSize == 1);
        X2View.SetActive(CurrentPileSize == 2);
        X3View.SetActive(CurrentPileSize == 3);
        X5View.SetActive(CurrentPileSize == 5);
        X7View.SetActive(CurrentPileSize == 7);
    }

    private void CoinsX7Effect_Started()
    {
        x7SantaEnabled = true;
        ChangeValue(_normalPileSize);
    }

    private void CoinsX7Effect_Ended()
    {
        x7SantaEnabled = false;
        ChangeValue(_normalPileSize);
    }

    private void CoinsX2Effect_Started()
    {
        ChangeValue(2);
    }

    private void CoinsX3Effect_Started()
    {
        ChangeValue(3);
    }

    private void CoinsX5Effect_Started()
    {
        ChangeValue(5);
    }

    /// <summary>
    /// Shared by the x2, x3 and x5 end events, so ending any one of them resets the base to 1, even
    /// while another of them is still active.
    /// </summary>
    private void CoinsEffect_Ended()
    {
        ChangeValue(1);
    }
}

/// <summary>
/// Reward for watching an ad; coin values equal the coin amount, and Heart is zero.
/// </summary>
public enum AdvertisingReward
{
    Coins150 = 150,
    Coins100 = 100,
    Heart = 0
}

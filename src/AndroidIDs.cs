/// <summary>
/// Holds the best-score leaderboard identifier as a compile-time string constant.
/// </summary>
public static class AndroidIDs
{
    public const string leaderboard_best_score = "YOUR_LEADERBOARD_ID";
}

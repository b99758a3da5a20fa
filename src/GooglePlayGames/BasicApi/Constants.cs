namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where data is read from: the cache if available, or the network only.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Zero is the default, so an unset DataSource reads from cache or network.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Collection types for leaderboards.  These are used to filter social scores
    /// in from public scores on the platform.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// These enums start at 1, so a default-initialised field holds 0, which matches no member.
        /// </summary>
        Public = 1,
        Social = 2
    }

    /// <summary>
    /// Play Games platform leaderboard start type
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    /// <summary>
    /// Play Games platform leaderboard timespan
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}

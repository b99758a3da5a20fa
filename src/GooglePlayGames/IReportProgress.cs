namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// A function to report progress about an achievement.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

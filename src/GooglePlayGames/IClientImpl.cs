using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Interface to an implementation of a client API for Google Play services
    /// around a particular version or variant of that API.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration used to set up the client.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// Creates the token client for the given player.
        /// </summary>
        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Fetches the stats for the currently authenticated player.  If there is no currently
        /// authenticated player or the operation fails, stats will be null.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }
}

/*
 * A Result, so it also carries a status, that yields the loaded PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    using UnityEngine;

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        #region Public methods

        PlayerStats getPlayerStats();
        #endregion
    }
}

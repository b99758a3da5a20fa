/*
 * Declares a call that takes an API client and a boolean and returns a pending result holding
 * player stats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    using UnityEngine;

    public interface Stats
    {
        #region Public methods

        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
        #endregion
    }
}

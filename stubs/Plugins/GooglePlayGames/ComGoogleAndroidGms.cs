// Stand-in declarations of the Google Play services Java wrappers named by src/Com (never called).
namespace Com.Google.Android.Gms.Common.Api
{
	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}

	public class Status
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}

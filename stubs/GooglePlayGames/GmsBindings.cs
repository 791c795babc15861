// Stand-in for the Google Play Games plugin's Java binding types that src/Com/Google/Android/Gms names (no Java side exists here).
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}

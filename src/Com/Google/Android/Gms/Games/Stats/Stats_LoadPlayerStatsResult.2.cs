namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Being a Result, it carries a status alongside getPlayerStats.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}

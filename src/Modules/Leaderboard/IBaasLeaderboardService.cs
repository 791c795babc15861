namespace Welravia.Modules.Leaderboard
{
	public interface IBaasLeaderboardService
	{
		/// <summary>
		/// Takes a leaderboard short code and returns void, so the items must be received
		/// elsewhere.
		/// </summary>
		void GetLeaderboardItems(string leaderboardShortCode);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Counts come back as int, while lengths, percentiles, probabilities and spend come back as
	/// float.
	/// </summary>
	public interface PlayerStats
	{
		float getAverageSessionLength();
		float getChurnProbability();
		int getDaysSinceLastPlayed();
		int getNumberOfPurchases();
		int getNumberOfSessions();
		float getSessionPercentile();
		float getSpendPercentile();
		float getSpendProbability();
		float getHighSpenderProbability();
		float getTotalSpendNext28Days();
	}
}

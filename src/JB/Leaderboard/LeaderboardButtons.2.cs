namespace WelraVia.JB.Leaderboard
{
	/// <summary>
	/// Back is 0, so Leaderboard1 to Leaderboard3 carry the values 1 to 3.
	/// </summary>
	public enum LeaderboardButtons
	{
		Back,
		Leaderboard1,
		Leaderboard2,
		Leaderboard3
	}
}

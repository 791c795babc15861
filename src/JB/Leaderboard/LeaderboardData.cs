namespace WelraVia.JB.Leaderboard
{
    /// <summary>
    /// One leaderboard row: the player's name, rank and games won and lost.
    /// </summary>
    public class LeaderboardData
    {
        public string PlayerName { get; set; }
        public int Rank { get; set; }
        public int GamesWon { get; set; }
        public int GamesLost { get; set; }
    }
}

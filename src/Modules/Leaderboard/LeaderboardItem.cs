namespace Welravia.Modules.Leaderboard
{
    /// <summary>
    /// One row of a tournament board. Rank is text because it goes straight to a label.
    /// </summary>
    public class LeaderboardItem
    {
        public string Name { get; set; }
        public string Rank { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
    }
}

namespace Welravia.Modules.Tournament
{
    /// <summary>
    /// The tournament match being played; SetBaasIDsCommand fills it when the server pairs the
    /// player.
    /// </summary>
    public class Match
    {
        public Match(string playerID, string opponentID, string opponentName, string matchID, string tournamentID)
        {
            PlayerID = playerID;
            OpponentID = opponentID;
            OpponentName = opponentName;
            MatchID = matchID;
            TournamentID = tournamentID;
        }

        public string PlayerID { get; set; }
        public string OpponentID { get; set; }
        public string OpponentName { get; set; }
        public string MatchID { get; set; }
        public string TournamentID { get; set; }
    }
}

namespace Welravia.Modules.Tournament
{
    /// <summary>
    /// Every call answers later through the tournament signals.
    /// </summary>
    public interface IBaasTournamentService
    {
        void GetRegistrableTournaments();
        void GetPlayerTournaments();
        void RegisterToTournament(string tournamentID);
        void PostMatchResult(bool win, string tournamentID, string matchID);
        void ClaimTournamentReward(string tournamentID);
        void RequestTournamentMatch(string tournamentID);
    }
}

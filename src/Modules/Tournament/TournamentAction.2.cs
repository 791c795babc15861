namespace Welravia.Modules.Tournament
{
	/// <summary>
	/// Register is 0, so an action that is never set reads as Register.
	/// </summary>
	public enum TournamentAction
	{
		Register,
		Play,
		MatchUpdate,
		Claim,
		GetRegisteredTournaments,
		GetRegistrableTournaments,
		GetAllTournaments
	}
}

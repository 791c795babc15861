using strange.extensions.command.impl;

namespace Welravia.Modules.Tournament.Controller
{
    public class TournamentActionCommand : Command
    {
        [Inject]
        public TournamentAction Action { get; set; }

        [Inject]
        public string TournamentID { get; set; }

        [Inject]
        public IBaasTournamentService TournamentService { get; set; }

        /// <summary>
        /// MatchUpdate has no server call.
        /// </summary>
        public override void Execute()
        {
            // Any action without a case does nothing, and TournamentID is unused by the list
            // requests.
            switch (Action)
            {
                case TournamentAction.Register:
                    TournamentService.RegisterToTournament(TournamentID);
                    break;
                case TournamentAction.Play:
                    TournamentService.RequestTournamentMatch(TournamentID);
                    break;
                case TournamentAction.Claim:
                    TournamentService.ClaimTournamentReward(TournamentID);
                    break;
                case TournamentAction.GetRegisteredTournaments:
                    TournamentService.GetPlayerTournaments();
                    break;
                case TournamentAction.GetRegistrableTournaments:
                    TournamentService.GetRegistrableTournaments();
                    break;
                // Sends both list requests, registrable first; TournamentID is used by neither.
                case TournamentAction.GetAllTournaments:
                    TournamentService.GetRegistrableTournaments();
                    TournamentService.GetPlayerTournaments();
                    break;
            }
        }
    }
}

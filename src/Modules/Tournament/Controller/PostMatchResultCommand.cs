using strange.extensions.command.impl;
using WelraVia.JB.Episodes;

namespace Welravia.Modules.Tournament.Controller
{
    public class PostMatchResultCommand : Command
    {
        [Inject]
        public bool Won { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public IBaasTournamentService TournamentService { get; set; }

        /// <summary>
        /// The IDs are the ones SetBaasIDsCommand put on the episode when the match was made.
        /// </summary>
        public override void Execute()
        {
            TournamentService.PostMatchResult(Won, Episode.TournamentID, Episode.MatchID);
        }
    }
}

using System.Collections.Generic;
using strange.extensions.command.impl;
using WelraVia.JB;
using WelraVia.JB.Episodes;

namespace Welravia.Modules.Tournament.Controller
{
    public class SetBaasIDsCommand : Command
    {
        [Inject]
        public Dictionary<string, string> IDs { get; set; }

        [Inject]
        public Match Match { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        public override void Execute()
        {
            Match.PlayerID = Player.ID;
            // The dictionary must hold OpponentID, OpponentName, matchID and TournamentID with
            // this exact casing, or the indexer throws.
            Match.OpponentID = IDs["OpponentID"];
            Match.OpponentName = IDs["OpponentName"];
            Match.MatchID = IDs["matchID"];
            Match.TournamentID = IDs["TournamentID"];
            // Runs after Match is filled, so the episode gets the same IDs.
            Episode.SetMatchIDs(Player.ID, Match.OpponentID, Match.MatchID, Match.TournamentID);
        }
    }
}

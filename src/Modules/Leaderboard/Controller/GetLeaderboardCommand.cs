/*
 * Asks the injected leaderboard service for one tournament's leaderboard. It builds the short code
 * from the injected TournamentID with the same "leaderboard.tournamentId." prefix that
 * TournamentService uses to look up ranks.
 */
using strange.extensions.command.impl;
using Welravia.Modules.Leaderboard;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;


namespace Welravia.Modules.Leaderboard.Controller
{
	public class GetLeaderboardCommand : Command
	{

		[Inject]
		public IBaasLeaderboardService LeaderboardService { get; set;}
		public GetLeaderboardCommand ()
		{
			
		}
        
        [Inject]
        public string TournamentID
        { get; set; }
		public override void Execute ()
		{
			LeaderboardService.GetLeaderboardItems("leaderboard.tournamentId." + TournamentID);
		}
	}
}

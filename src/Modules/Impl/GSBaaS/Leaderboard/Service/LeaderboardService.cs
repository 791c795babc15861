using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using Welravia.Modules.Leaderboard;

namespace Welravia.Modules.Impl.GSBaas.Leaderboard.Service
{
    /// <summary>
    /// Reads a board from GameSparks and hands its rows to LeaderboardResponseObtainedSignal; a
    /// failed read hands over no rows.
    /// </summary>
    public class LeaderboardService : IBaasLeaderboardService
    {
        [Inject]
        public LeaderboardResponseObtainedSignal LeaderboardResponseObtainedSignal { get; set; }

        public void GetLeaderboardItems(string leaderboardShortCode)
        {
            // Only the top ten entries are requested.
            new LeaderboardDataRequest()
                .SetLeaderboardShortCode(leaderboardShortCode)
                .SetEntryCount(10)
                .Send((response) =>
                {
                    List<LeaderboardItem> items = new List<LeaderboardItem>();
                    if (response.HasErrors)
                    {
                        Debug.Log("Leaderboard request has errors: " + response.Errors.JSON);
                    }
                    else
                    {
                        // Each entry must have wins and losses, since .Value on a missing one
                        // throws.
                        foreach (LeaderboardDataResponse._LeaderboardData entry in response.Data)
                        {
                            items.Add(new LeaderboardItem()
                            {
                                Name = entry.UserName,
                                Rank = entry.Rank.ToString(),
                                Wins = entry.GetInt("wins").Value,
                                Losses = entry.GetInt("losses").Value
                            });
                        }
                    }
                    // Runs on both paths, so a listener is never left waiting.
                    LeaderboardResponseObtainedSignal.Dispatch(items);
                });
        }
    }
}

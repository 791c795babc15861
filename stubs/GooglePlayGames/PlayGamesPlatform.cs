// Stand-in for the Google Play Games plugin's PlayGamesPlatform: activated, it becomes Social.Active; no account signs in on these
// machines (Authenticate answers false), so no score is posted and no board is shown.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[PlayGames] sign-in: no account");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[PlayGames] leaderboard: not signed in");
        }

        public void SignOut()
        {
        }
    }
}

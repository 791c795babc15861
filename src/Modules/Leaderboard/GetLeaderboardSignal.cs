using strange.extensions.signal.impl;

namespace Welravia.Modules.Leaderboard
{
    /// <summary>
    /// Carries the ID of the tournament whose board is asked for.
    /// </summary>
    public class GetLeaderboardSignal : Signal<string> {}
}

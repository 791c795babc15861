using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Welravia.Modules.Leaderboard
{
    /// <summary>
    /// Carries the rows of a board, best rank first.
    /// </summary>
    public class LeaderboardResponseObtainedSignal : Signal<List<LeaderboardItem>> {}
}

using strange.extensions.signal.impl;
using WelraVia.JB;

namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// Carries the day's claim text and wheel slices.
    /// </summary>
    public class DailyBonusResponseSignal : Signal<DailyRewardsState> {}
}

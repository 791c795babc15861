using strange.extensions.signal.impl;

namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// Carries the whole server answer, including BonusEligible, to whatever shows it.
    /// </summary>
    public class ShowDailyBonusSignal : Signal<DailyBonusResponse> {}
}

using strange.extensions.signal.impl;

namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// Carries the wheel slice the player won.
    /// </summary>
    public class ConsumeDailyBonusSignal : Signal<SpinnerOption> {}
}

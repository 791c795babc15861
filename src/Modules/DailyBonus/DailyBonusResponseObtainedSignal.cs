using strange.extensions.signal.impl;

namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// Dispatched only after a GameSparks answer without errors; a failed request sends nothing.
    /// </summary>
    public class DailyBonusResponseObtainedSignal : Signal<DailyBonusResponse> {}
}

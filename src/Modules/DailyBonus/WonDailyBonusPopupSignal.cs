using strange.extensions.signal.impl;
using WelraVia.JB.Shop;

namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// Carries the won value (coins or card name) and its item type.
    /// </summary>
    public class WonDailyBonusPopupSignal : Signal<string, ItemType> {}
}

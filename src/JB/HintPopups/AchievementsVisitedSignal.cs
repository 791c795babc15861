/*
 * StrangeIoC signal with no arguments or payload, for achievement visits.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.HintPopups
{
    public class AchievementsVisitedSignal : Signal
    {
        public AchievementsVisitedSignal()
        {
        }
    }
}

/*
 * StrangeIoC signal with no arguments or payload, for the hint check.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.HintPopups
{
    public class CheckForHintsSignal : Signal
    {
        public CheckForHintsSignal()
        {
        }
    }
}

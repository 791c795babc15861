/*
 * A signal with no arguments; listeners are only notified.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class ShowInputBlockerPopupSignal : Signal { }
}

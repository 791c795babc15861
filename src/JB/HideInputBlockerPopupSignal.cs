/*
 * A StrangeIoC signal without payload arguments.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class HideInputBlockerPopupSignal : Signal { }
}

/*
 * StrangeIoC signal that carries nothing.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class LoadActiveMapSignal : Signal { }
}

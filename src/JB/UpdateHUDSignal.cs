/*
 * A parameterless StrangeIoC signal.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class UpdateHUDSignal : Signal
    {
    }
}

/*
 * A payload-free StrangeIoC signal; listeners receive no arguments.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class EmptyDeckSignal : Signal
    {
    }
}

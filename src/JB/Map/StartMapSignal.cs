/*
 * Parameterless signal that MapContext binds to StartMapCommand.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.Map
{
    public class StartMapSignal : Signal
    {
        public StartMapSignal()
        {
        }
    }

}

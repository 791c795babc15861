using strange.extensions.signal.impl;

namespace Welravia.Modules.RT
{
    /// <summary>
    /// Asks the server for a real-time opponent.
    /// </summary>
    public class RTMatchMakingSignal : Signal {}
}

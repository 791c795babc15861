using strange.extensions.signal.impl;

namespace Welravia.Modules.RT
{
    /// <summary>
    /// Sent once a real-time opponent has been found.
    /// </summary>
    public class RTMatchMakingResponseReceivedSignal : Signal {}
}

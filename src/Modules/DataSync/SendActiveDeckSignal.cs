using strange.extensions.signal.impl;

namespace Welravia.Modules.DataSync
{
    /// <summary>
    /// Asks for the player's current deck to be uploaded.
    /// </summary>
    public class SendActiveDeckSignal : Signal {}
}

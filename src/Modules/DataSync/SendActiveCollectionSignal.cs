using strange.extensions.signal.impl;

namespace Welravia.Modules.DataSync
{
    /// <summary>
    /// Asks for the active collection to be uploaded.
    /// </summary>
    public class SendActiveCollectionSignal : Signal {}
}

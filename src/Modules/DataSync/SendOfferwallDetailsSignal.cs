using strange.extensions.signal.impl;

namespace Welravia.Modules.DataSync
{
    /// <summary>
    /// Its payload type is what SendOfferwallDetailsCommand takes as Details.
    /// </summary>
    public class SendOfferwallDetailsSignal : Signal<OfferwallDetails> {}
}

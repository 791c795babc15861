using strange.extensions.signal.impl;

namespace Welravia.Analytics.ResourceTracker
{
    /// <summary>
    /// Has no payload, so a handler must read the current counts on its own.
    /// </summary>
    public class SendCurrentResourceCountSignal : Signal {}
}

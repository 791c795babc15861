using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
    /// <summary>
    /// Carries no payload; listeners learn only that it was dispatched.
    /// </summary>
    public class SpinnerModuleSignal : Signal {}
}

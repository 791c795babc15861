using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
    /// <summary>
    /// Carries the player ID the server gave the signed-in account.
    /// </summary>
    public class SetPlayerIDSignal : Signal<string> {}
}

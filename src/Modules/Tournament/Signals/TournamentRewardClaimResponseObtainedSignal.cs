using strange.extensions.signal.impl;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// Listeners get the claim's Reward as the signal's single argument.
    /// </summary>
    public class TournamentRewardClaimResponseObtainedSignal : Signal<Reward> {}
}

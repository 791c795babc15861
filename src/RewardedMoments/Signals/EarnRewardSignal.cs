using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
	/// <summary>
	/// Carries the placement name of the rewarded video to show.
	/// </summary>
	public class EarnRewardSignal : Signal<string> {}
}

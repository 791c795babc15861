using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
	/// <summary>
	/// Carries the placement name whose rewarded video was watched to the end.
	/// </summary>
	public class RewardEarnSuccessSignal : Signal<string> {}
}

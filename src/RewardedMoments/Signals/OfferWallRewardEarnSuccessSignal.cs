using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
	/// <summary>
	/// Carries the credits the offer wall granted.
	/// </summary>
	public class OfferWallRewardEarnSuccessSignal : Signal<int> {}
}

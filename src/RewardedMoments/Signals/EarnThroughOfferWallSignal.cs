using strange.extensions.signal.impl;

namespace Welravia.RewardedMoments.Signals
{
	/// <summary>
	/// Opens the offer wall.
	/// </summary>
	public class EarnThroughOfferWallSignal : Signal {}
}

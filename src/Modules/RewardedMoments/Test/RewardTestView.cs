using strange.extensions.mediation.impl;

namespace Welravia.Modules.RewardedMoments.Test
{
	/// <summary>
	/// Has no members; it only gives the mediator something to bind to.
	/// </summary>
	public class RewardTestView : View {}
}

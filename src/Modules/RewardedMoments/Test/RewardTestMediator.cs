using strange.extensions.mediation.impl;

namespace Welravia.Modules.RewardedMoments.Test
{
	public class RewardTestMediator : Mediator
	{
		/// <summary>
		/// Holds the injected view and adds no behaviour.
		/// </summary>
		[Inject]
		public RewardTestView RewardTestView { get; set; }
	}
}

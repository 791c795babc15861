using strange.extensions.command.impl;
using Welravia.RewardedMoments.Service;

namespace WelraVia.JB.OffLine
{
	/// <summary>
	/// Opens the offer wall; its credits come back through OfferWallRewardEarnSuccessSignal.
	/// </summary>
	public class EarnThroughOfferWallCommand : Command
	{
		[Inject]
		public RewardService RewardService { get; set; }

		public override void Execute()
		{
			RewardService.ShowOfferWall();
		}
	}
}

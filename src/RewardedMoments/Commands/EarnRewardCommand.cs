using strange.extensions.command.impl;
using Welravia.RewardedMoments.Service;

namespace Welravia.RewardedMoments.Commands
{
	/// <summary>
	/// Shows the rewarded video for the dispatched placement.
	/// </summary>
	public class EarnRewardCommand : Command
	{
		[Inject]
		public string PlacementName { get; set; }

		[Inject]
		public RewardService RewardService { get; set; }

		public override void Execute()
		{
			RewardService.ShowRewardedVideo(PlacementName);
		}
	}
}

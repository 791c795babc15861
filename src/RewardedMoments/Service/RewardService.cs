using Welravia.RewardedMoments.Model;
using Welravia.RewardedMoments.Signals;

namespace Welravia.RewardedMoments.Service
{
	/// <summary>
	/// Rewarded video and offer wall through IronSource; a watched video dispatches
	/// RewardEarnSuccessSignal with its placement, offer wall credits OfferWallRewardEarnSuccessSignal.
	/// </summary>
	public class RewardService
	{
		[Inject]
		public RewardConfig RewardConfig { get; set; }

		[Inject]
		public RewardEarnSuccessSignal RewardEarnSuccessSignal { get; set; }

		[Inject]
		public OfferWallRewardEarnSuccessSignal OfferWallRewardEarnSuccessSignal { get; set; }

		/// <summary>
		/// Runs after injection, so RewardConfig and both signals are already set when the SDKs
		/// start.
		/// </summary>
		[PostConstruct]
		public void Initialize()
		{
			AppsFlyer.initSDK(RewardConfig.AppsFlyerDevKey, RewardConfig.AppPackageName);
			// The signals' Dispatch methods are handed over as callbacks, so listeners hear of
			// earned rewards only through these signals.
			IronSource.Init(RewardConfig.IronSourceAppKey, RewardConfig.UniqueUserId, RewardEarnSuccessSignal.Dispatch, OfferWallRewardEarnSuccessSignal.Dispatch);
		}

		/// <summary>
		/// Same flag as IsOfferwallServiceInitialized: one IronSource initialization covers both
		/// video and offer wall.
		/// </summary>
		public bool IsRewardVideoServiceInitialized()
		{
			return IronSource.IsInitialized;
		}

		public bool IsRewardAvailable()
		{
			return IronSource.IsRewardedVideoAvailable();
		}

		public bool IsOfferwallServiceInitialized()
		{
			return IronSource.IsInitialized;
		}

		public bool IsOfferWallAvailable()
		{
			return IronSource.IsOfferwallAvailable();
		}

		public void ShowRewardedVideo(string placementName)
		{
			IronSource.ShowRewardedVideo(placementName);
		}

		public void ShowOfferWall()
		{
			IronSource.ShowOfferwall();
		}
	}
}

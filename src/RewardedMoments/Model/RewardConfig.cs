namespace Welravia.RewardedMoments.Model
{
	/// <summary>
	/// Keys for the ad and attribution services, set once in MainContext.
	/// </summary>
	public class RewardConfig
	{
		public string IronSourceAppKey { get; set; }
		public string UniqueUserId { get; set; }
		public string AppsFlyerDevKey { get; set; }
		public string AppPackageName { get; set; }
	}
}

namespace WelraVia.JB.Achievements
{
	/// <summary>
	/// One achievement: Stages is the goal count (units defeated, wins, or characters at
	/// LevelNeeded or above, by AchievementType) and RewardCoins is paid on claim.
	/// </summary>
	public class Achievement
	{
		public string Name;

		public string Description;

		public AchievementType AchievementType;

		public int RewardCoins;

		public int Stages;

		public int StagesRemaining;

		public int LevelNeeded;
	}
}

namespace WelraVia.JB.Achievements
{
	/// <summary>
	/// Units is 0 and DeckBuilder is 4; reordering members changes the stored values.
	/// </summary>
	public enum AchievementType
	{
		Units,
		Battles,
		FriendlyChallenges,
		Arena,
		DeckBuilder
	}
}

namespace WelraVia.JB.HintPopups
{
	public enum HintType
	{
		/// <summary>
		/// NONE is 0, the default, so a hint type that is never set means no hint.
		/// </summary>
		NONE,
		ACHIEVEMENTS_CLAIM,
		VISIT_ACHIEVEMENTS,
		QUESTS_CLAIM,
		VISIT_QUESTS,
		VISIT_ARENA,
		VISIT_DECK,
		VISIT_OFFER_WALL
	}
}

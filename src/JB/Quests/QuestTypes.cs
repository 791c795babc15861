namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Both enums end in Default at 3, not 0, so default(...) yields Kill or Common.
	/// </summary>
	public enum QuestObjective
	{
		Kill,
		Win,
		Episode,
		Default
	}

	public enum QuestType
	{
		Common,
		Story,
		Multiplayer,
		Default
	}
}

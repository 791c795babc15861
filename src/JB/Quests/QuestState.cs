namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Represents Quest State.
	/// </summary>
    public enum QuestState
    {
		/// <summary>
		/// NotStarted is 0, so a quest state that is never assigned reads as not started.
		/// </summary>
		NotStarted,
		InProgress,
		Completed
    }
}

namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Adds no members to IQuests; a separate type gives story quests their own binding.
	/// </summary>
	public interface IStoryQuests : IQuests
	{
	}
}

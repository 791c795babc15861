namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Adds no members to IQuests; a separate type gives multiplayer quests their own binding.
	/// </summary>
	public interface IMultiplayerQuests : IQuests
	{
	}
}

namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Adds no members to IQuests; the distinct type lets this quest set be bound apart.
	/// </summary>
	public interface ICommonQuests : IQuests
	{
	}
}

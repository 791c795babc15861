namespace WelraVia.JB.Arena
{
	/// <summary>
	/// Both members are settable, and the type extends IPersistable like the other saved data.
	/// </summary>
	public interface IArena : IPersistable
	{
		int NumberOfLevelsRemaining { get; set; }
		string CurrentLevel { get; set; }
	}
}

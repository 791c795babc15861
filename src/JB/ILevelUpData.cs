namespace WelraVia.JB
{
	/// <summary>
	/// Stat gains of one level-up.
	/// </summary>
	public interface ILevelUpData
	{
		int Attack { get; }
		int Defense { get; }
		int Health { get; }
	}
}

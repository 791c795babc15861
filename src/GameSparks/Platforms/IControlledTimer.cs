namespace GameSparks.Platforms
{
	/// <summary>
	/// Adds Update, which takes a long tick count, to the base timer contract.
	/// </summary>
	public interface IControlledTimer : IGameSparksTimer
	{
		void Update(long ticks);
	}
}

namespace WelraVia.JB
{
	/// <summary>
	/// The window bounds OpponentsService uses to pick an opponent near the player's honor points.
	/// </summary>
	public static class GameConstants
	{
		public const int HonorStepsBelow = 5;
		public const int HonorStepsAbove = 2;
		public const int HonorPointStep = 10;
	}
}

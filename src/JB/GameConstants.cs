namespace WelraVia.JB
{
	/// <summary>
	/// The window bounds OpponentsService uses to pick an opponent near the player's honor points.
	/// </summary>
	public static class GameConstants
	{
		public const int FIVE = 5;
		public const int TWO = 2;
		public const int TEN = 10;
	}
}

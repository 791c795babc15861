namespace WelraVia.JB
{
	public static class Enums
	{
		/// <summary>
		/// The AI levels the strategies compare against: AINewMediator passes 1 after losses, 2
		/// after wins and 3 after a streak of three wins.
		/// </summary>
		public enum AIDifficulty
		{
			Basic = 1,
			Normal = 2,
			Expert = 3
		}
	}
}

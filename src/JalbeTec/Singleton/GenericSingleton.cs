namespace JalbeTec.Singleton
{
	/// <summary>
	/// One shared instance of T, made on first use.
	/// </summary>
	public static class GenericSingleton<T> where T : class, new()
	{
		private static T instance;

		public static T agent
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}

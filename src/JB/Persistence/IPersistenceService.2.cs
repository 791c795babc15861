namespace WelraVia.JB.Persistence
{
	public interface IPersistenceService
	{
		/// <summary>
		/// Persist takes nothing and returns nothing, so any result has to be observed elsewhere.
		/// </summary>
		void Persist();
	}
}

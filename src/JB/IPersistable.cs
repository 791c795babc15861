namespace WelraVia.JB
{
	/// <summary>
	/// Marks a model that PersistenceService writes to its own JSON file.
	/// </summary>
	public interface IPersistable
	{
	}
}

namespace WelraVia.JB.Collection
{
	/// <summary>
	/// The characters the player owns, keyed by name; a separate binding key from the full
	/// catalogue.
	/// </summary>
	public interface IActiveCharacterCollection : ICharacterCollection
	{
	}
}

namespace Welravia.CCG.Modules.Deck
{
	/// <summary>
	/// A deck as the deck service stores or hands it on; its callers use no member of it.
	/// </summary>
	internal interface IDeck
	{
	}
}

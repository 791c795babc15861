namespace WelraVia.JB.Deck
{
	/// <summary>
	/// Represents current click type in Deck View
	/// </summary>
	public enum DeckClickType
	{
		/// <summary>
		/// Back is 0, so an unset click type reads as Back.
		/// </summary>
		Back,
		CharacterCardButton,
		SpellCardButton
	}
}

namespace Welravia.CCG.Modules.Deck
{
	/// <summary>
	/// Internal, so only code in this assembly can implement or call it.
	/// </summary>
	internal interface IDeckService
	{
		void CreateOrUpdateDeck(IDeck d);
		IDeck GetFriendsDeckToChallenge(string friendID);
	}
}

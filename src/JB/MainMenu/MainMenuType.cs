namespace WelraVia.JB.MainMenu {

	/// <summary>
	/// Represents current Main Menu button type.
	/// </summary>
	public enum MainMenuType {
		/// <summary>
		/// Values run from 0 (Play) to 25 (HintButton); inserting a member shifts every later value
		/// up by one.
		/// </summary>
		Play,
		RegisterOnMainMenu,
		RegisterOnPopup,
		Deck,
		Collection,
		Options,
		Exit,
        Invite,
		Share,
		Challenge,
		Quest,
		Shop,
		LeaderBoard,
		Story,
		Facebook,
        Achievement,
		Confirm,
		ClosePopup,
        EarnFreeCoin,
        Cancel,
		BonusClick,
		BonusClaim,
		Tournament,
		Arena,
		Login,
		HintButton
	}
}

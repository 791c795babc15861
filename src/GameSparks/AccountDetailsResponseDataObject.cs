namespace WelraVia.Gamesparks
{
    /// <summary>
    /// The server's answer to an account-details request, as the deck and level-up mediators read it.
    /// </summary>
    public class AccountDetailsResponseDataObject
    {
        public bool HasErrors { get; set; }
        public string DisplayName { get; set; }
        public long Currency1 { get; set; }
        public long Gold { get; set; }
    }
}

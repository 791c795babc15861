namespace Welravia.Modules.Tournament
{
    /// <summary>
    /// A tournament as the server lists it. The times are seconds left; zero or less means the
    /// moment has passed.
    /// </summary>
    public class TournamentDetails
    {
        public TournamentDetails(string name, string id, long timeLeft, long registrationTimeLeft, int prize, int registrationFee, string prizeType, string registrationFeeType)
        {
            Name = name;
            ID = id;
            TimeLeft = timeLeft;
            RegistrationTimeLeft = registrationTimeLeft;
            Prize = prize;
            RegistrationFee = registrationFee;
            PrizeType = prizeType;
            RegistrationFeeType = registrationFeeType;
        }

        public string Name { get; private set; }
        public string ID { get; private set; }
        public long TimeLeft { get; private set; }
        public long RegistrationTimeLeft { get; private set; }
        public int Prize { get; private set; }
        public int RegistrationFee { get; private set; }
        public string PrizeType { get; private set; }
        public string RegistrationFeeType { get; private set; }
    }
}

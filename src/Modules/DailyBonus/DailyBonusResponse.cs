namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// The server's daily bonus for a day of the streak: the claim's consumable and amount, and
    /// the wheel.
    /// </summary>
    public class DailyBonusResponse
    {
        public bool BonusEligible { get; set; }
        public int Day { get; set; }
        public string BonusType { get; set; }
        public int BonusValue { get; set; }
        public SpinnerBonus Spinner { get; set; }
    }
}

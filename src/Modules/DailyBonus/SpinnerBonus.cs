namespace Welravia.Modules.DailyBonus
{
    /// <summary>
    /// The wheel's slices for one day, in wheel order.
    /// </summary>
    public class SpinnerBonus
    {
        public SpinnerOption[] Options { get; set; }
    }
}

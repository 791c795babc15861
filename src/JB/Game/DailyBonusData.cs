namespace WelraVia.JB.Game
{
    /// <summary>
    /// The coins of the daily bonus won on the wheel.
    /// </summary>
    public class DailyBonusData
    {
        public int dailyCoins;
    }
}

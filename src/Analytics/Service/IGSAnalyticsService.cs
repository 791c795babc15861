using System;

namespace WelraVia.Analytics.Service
{
    /// <summary>
    /// Store and coin-sink events sent to the game backend.
    /// </summary>
    public interface IGSAnalyticsService
    {
        void GSStore(string ItemName, DateTime TimeStamp, string Type, int Amount, string Currency, string Context, string GAContext);
        void CoinSink(string ItemName, DateTime TimeStamp, string Type, int Amount, string Currency, string Context);
    }
}

namespace WelraVia.Analytics.Service
{
    /// <summary>
    /// Google Analytics abstraction that SendAnalyticsCommand reports hits to.
    /// </summary>
    public interface IAnalyticsService
    {
        void LogEvent(Welravia.Analytics.Models.EventHit eventHit);
        void LogScreen(Welravia.Analytics.Models.AppViewHit appViewHit);
        void LogItem(Welravia.Analytics.Models.ItemHit itemHit);
    }
}

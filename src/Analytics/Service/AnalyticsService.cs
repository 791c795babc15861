using UnityEngine;

namespace WelraVia.Analytics.Service
{
    /// <summary>
    /// Represents a google analytics service abstraction.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        /// <summary>
        /// Set in InitializeGA; every logging method dereferences it, so they must not run before
        /// post-construction.
        /// </summary>
        private GoogleAnalyticsV4 googleAnalytics;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsService"/> class.
        /// </summary>
        public AnalyticsService()
        {
        }


        /// <summary>
        /// Initializes the Google Analytics Service, has to be the only instance of GA present in the scene   
        /// </summary>
        [PostConstruct]
        public void InitializeGA()
        {
            // Uses the shared plugin instance instead of creating one, so all logging goes through
            // a single tracker and session.
            googleAnalytics = GoogleAnalyticsV4.getInstance();
            // The session starts once, right after injection, before any hit is sent.
            googleAnalytics.StartSession();

        }

        public string GetBundleVersion()
        {
            return googleAnalytics.bundleVersion;
        }
        /// <summary>
        /// Logs the Event action 
        /// </summary>
        /// <param name="eventHit">Event hit.</param>
        public void LogEvent(Welravia.Analytics.Models.EventHit eventHit)
        {
            // Logs the label only, so events sharing a label look identical in the console.
            Debug.Log("Analytics::LogEvent : " + eventHit.EventLabel);

            var eventHitBuilder = new EventHitBuilder();
            eventHitBuilder.SetEventAction(eventHit.EventAction);
            eventHitBuilder.SetEventCategory(eventHit.EventCategory);
            eventHitBuilder.SetEventLabel(eventHit.EventLabel);
            eventHitBuilder.SetEventValue(eventHit.Value);
            // A custom dimension is added only when present; a null Dimension would throw on
            // Cardinality.
            if (eventHit.Dimension != null)
            {
                eventHitBuilder.SetCustomDimension(eventHit.Dimension.Cardinality, eventHit.Dimension.Value);
            }
            // The builder is handed over after every field is set, so all values go out in one
            // hit.
            googleAnalytics.LogEvent(eventHitBuilder);

        }

        /// <summary>
        /// Logs item hit action 
        /// </summary>
        /// <param name="itemHit">Item hit.</param>
        public void LogItem(Welravia.Analytics.Models.ItemHit itemHit)
        {
            Debug.Log("Analytics::LogItem : " + itemHit.Name);

            var itemHitBuilder = new ItemHitBuilder();
            itemHitBuilder.SetTransactionID(itemHit.TransactionID);
            itemHitBuilder.SetName(itemHit.Name);
            itemHitBuilder.SetSKU(itemHit.SKU);
            itemHitBuilder.SetCategory(itemHit.Category);
            itemHitBuilder.SetPrice(itemHit.Price);
            itemHitBuilder.SetQuantity(itemHit.Quantity);
            itemHitBuilder.SetCurrencyCode(itemHit.CurrencyCode);
            googleAnalytics.LogItem(itemHitBuilder);
        }

        /// <summary>
        /// Logs screen view action  
        /// </summary>
        /// <param name="appViewHit">App view hit.</param>
        public void LogScreen(Welravia.Analytics.Models.AppViewHit appViewHit)
        {

            // A null screen name is concatenated as empty text here, so the log line does not
            // fail.
            Debug.Log("Analytics::LogScreen : " + appViewHit.ScreenName);

            var appViewHitBuilder = new AppViewHitBuilder();
            appViewHitBuilder.SetScreenName(appViewHit.ScreenName);
            googleAnalytics.LogScreen(appViewHitBuilder);
        }

    }
}

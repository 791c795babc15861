using strange.extensions.command.api;
using Welravia.Analytics.Models;
using WelraVia.Analytics.Service;


namespace  Welravia.Analytics
{
    /// <summary>
    /// Represents command to report analytics events
    /// </summary>
    public class SendAnalyticsCommand : strange.extensions.command.impl.Command, IBounceTo
    {
        /// <summary>
        /// Gets or sets represents abstract message showing one event or screen view instance to be reported in analytics
        /// </summary>
        /// <value>The base analytics DO.</value>
        [Inject]
        public BaseAnalyticsDO BaseAnalyticsDO { get; set; }

        /// <summary>
        /// Gets or sets represents analytics service abstraction.
        /// </summary>
        /// <value>The analytics service.</value>
        [Inject]
        public IAnalyticsService AnalyticsService { get; set; }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            // Double dispatch: the hit picks the CatchBounce overload matching its own runtime
            // type, so no type checks or casts are needed here.
            BaseAnalyticsDO.Bounce(this); 
        }

        /// <summary>
        /// Catches the bounce from BaseAnalyticsDO representing event in category with action
        /// </summary>
        /// <param name="eventHit">Event hit.</param>
        public void CatchBounce(EventHit eventHit)
        {
            // Event hits go to the web analytics service as category, action, label and value,
            // plus an optional custom dimension.
            AnalyticsService.LogEvent(eventHit);
        }

        /// <summary>
        /// Catches the bounce from BaseAnalyticsDO representing screen view.
        /// </summary>
        /// <param name="appViewHit">App view hit.</param>
        public void CatchBounce(AppViewHit appViewHit)
        {
            // Screen view hits carry only the screen name.
            AnalyticsService.LogScreen(appViewHit);
        }

        /// <summary>
        /// Catches the bounce from BaseAnalyticsDO representing item
        /// </summary>
        /// <param name="itemHit">Item hit.</param>
        public void CatchBounce(ItemHit itemHit)
        {
            // Item hits go to LogItem on the service; whether anything reaches the analytics
            // backend depends on that implementation.
            AnalyticsService.LogItem(itemHit);
        }

    }
}

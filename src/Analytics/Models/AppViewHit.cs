namespace  Welravia.Analytics.Models
{
    /// <summary>
    /// Represents an app view hit.
    /// </summary>
    public class AppViewHit : BaseAnalyticsDO
    {
        /// <summary>
        /// Gets the name of the screen
        /// </summary>
        /// <value>The name of the screen.</value>
        public string ScreenName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppViewHit"/> class.
        /// </summary>
        /// <param name="screenName">Screen name.</param>
        public AppViewHit(string screenName)
        {
            // Unlike the other hits, the screen name is not defaulted, so a null argument stays
            // null and reaches the logging call as null.
            ScreenName = screenName;
        }

        /// <summary>
        /// Bounce the specified bounceTo.
        /// </summary>
        /// <param name="bounceTo">Bounce to.</param>
        public override void Bounce(IBounceTo bounceTo)
        {
            // Calls the AppViewHit overload, which reports a screen view.
            bounceTo.CatchBounce(this);
        }
    }
}

namespace  Welravia.Analytics.Models
{
    /// <summary>
    /// Represents base analytics data object.
    /// </summary>
    public abstract class BaseAnalyticsDO : IBouncable
    {
        /// <summary>
        /// Its setter is private and no code shown assigns it, so it keeps the default of zero.
        /// </summary>
        public int MyProperty { get; private set; }

        /// <summary>
        /// Bounce the specified bounceTo.
        /// </summary>
        /// <param name="bounceTo">Bounce to.</param>
        public abstract void Bounce(IBounceTo bounceTo);
    }
}

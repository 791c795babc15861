namespace  Welravia.Analytics.Models
{

    /// <summary>
    /// Represents an event hit.
    /// </summary>
    public class EventHit : BaseAnalyticsDO
    {
        /// <summary>
        /// Gets the event category
        /// </summary>
        /// <value>The event category.</value>
        public string EventCategory { get; private set; }

        /// <summary>
        /// Gets the event action
        /// </summary>
        /// <value>The event action.</value>
        public string EventAction { get; private set; }

        /// <summary>
        /// Gets the event label
        /// </summary>
        /// <value>The event label.</value>
        public string EventLabel { get; private set; }

        /// <summary>
        /// Gets the value associated to the event hit
        /// </summary>
        /// <value>The value.</value>
        public long Value { get; private set; }

        /// <summary>
        /// Never assigned; the constructor parameter named d sets the Dimension property instead.
        /// </summary>
        private Dimension d;

        /// <summary>
        /// Gets a Dimension object containing a cardinality and value as defined on Google Analytics ibject
        /// </summary>
        /// <value>The custom dimension.</value>
        public Dimension Dimension { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="EventHit"/> class.
        /// </summary>
        /// <param name="eventCategory">Event category.</param>
        /// <param name="eventAction">Event action.</param>
        /// <param name="eventLabel">Event label.</param>
        /// <param name="value">Value.</param>
        /// <param name="d">Dimension.</param>
        public EventHit(string eventCategory, string eventAction, string eventLabel, long value = 0, Dimension d = null)
        {
            // Category, action and label are null-safe, so the builder and the debug log always
            // receive a string.
            EventCategory = eventCategory ?? string.Empty;
            EventAction = eventAction ?? string.Empty;
            EventLabel = eventLabel ?? string.Empty;
            // Value is a long with no range check; callers decide what zero or negative values
            // mean.
            Value = value;
            // Dimension is optional and may stay null; the service adds a custom dimension only
            // when it is set.
            this.Dimension = d;

        }

        /// <summary>
        /// Bounce the specified bounceTo.
        /// </summary>
        /// <param name="bounceTo">Bounce to.</param>
        public override void Bounce(IBounceTo bounceTo)
        {
            // Routes this hit to the CatchBounce(EventHit) overload of the receiver.
            bounceTo.CatchBounce(this);
        }
    }

    /// <summary>
    /// Represents a simple dimension containing a cardinality and a value.
    /// An array containing a set of Dimensions objects must be sent per hit
    /// </summary>
    public class Dimension
    {

        /// <summary>
        /// Gets the cardinality
        /// </summary>
        /// <value>The cardinality.</value>
        public int Cardinality { get; private set; }

        /// <summary>
        /// Gets the value
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Dimension"/> class.
        /// </summary>
        /// <param name="cardinality">Cardinality.</param>
        /// <param name="value">Value.</param>
        public Dimension(int cardinality, string value)
        {
            // Neither cardinality nor value is checked; the cardinality is passed on unchanged as
            // the custom dimension index.
            Cardinality = cardinality;
            Value = value;
        }
    }

}

namespace  Welravia.Analytics.Models
{
    /// <summary>
    /// Represents an item hit.
    /// </summary>
    public class ItemHit : BaseAnalyticsDO
    {
        /// <summary>
        /// Represents a unique identifier for the transaction. For example, '1234'
        /// </summary>
        public string TransactionID { get; private set; }

        /// <summary>
        /// Represents the item's name. For example, 'Fluffy Pink Bunny'
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Represents the item's SKU code. For example, 'SKU47'
        /// </summary>
        public string SKU { get; private set; }

        /// <summary>
        /// Represents the hit price
        /// </summary>
        public double Price { get; private set; }

        /// <summary>
        /// Represents the hit category
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Represents the hit quantity
        /// </summary>
        public long Quantity { get; private set; }

        /// <summary>
        /// Represents the hit currency code
        /// </summary>
        public string CurrencyCode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemHit"/> class.
        /// </summary>
        /// <param name="transID">Trans ID.</param>
        /// <param name="name">Name.</param>
        /// <param name="SKU">Sku.</param>
        /// <param name="category">Category.</param>
        /// <param name="price">Price.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="currencyCode">Currency code.</param>
        public ItemHit(string transID, string name, string SKU, string category, double price, long quantity, string currencyCode)
        {
            // Null strings become empty strings, so the text properties of an item hit are never
            // null.
            TransactionID = transID ?? string.Empty;
            Name = name ?? string.Empty;
            this.SKU = SKU ?? string.Empty;
            Category = category ?? string.Empty;
            // Price and quantity are stored as given; no range check is made, so zero or negative
            // values pass through.
            Price = price;
            Quantity = quantity;
            CurrencyCode = currencyCode ?? string.Empty;
        }

        /// <summary>
        /// Bounce the specified bounceTo.
        /// </summary>
        /// <param name="bounceTo">Bounce to.</param>
        public override void Bounce(IBounceTo bounceTo)
        {
            // Routes this hit to the CatchBounce(ItemHit) overload of the receiver.
            bounceTo.CatchBounce(this);
        }
    }
}

namespace Welravia.Modules.DataSync.Model
{
    /// <summary>
    /// Immutable; Cost is sent as a number attribute, Type and Name as strings.
    /// </summary>
    public class ShopPurchaseDetails
    {
        public ShopPurchaseDetails(string type, string name, int cost)
        {
            Type = type;
            Name = name;
            Cost = cost;
        }

        public string Type { get; private set; }
        public string Name { get; private set; }
        public int Cost { get; private set; }
    }
}

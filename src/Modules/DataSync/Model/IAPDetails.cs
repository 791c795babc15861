namespace Welravia.Modules.DataSync.Model
{
    /// <summary>
    /// Immutable after construction; all three values go out as string attributes.
    /// </summary>
    public class IAPDetails
    {
        public IAPDetails(string sku, string store, string status)
        {
            Sku = sku;
            Store = store;
            Status = status;
        }

        public string Sku { get; private set; }
        public string Store { get; private set; }
        public string Status { get; private set; }
    }
}

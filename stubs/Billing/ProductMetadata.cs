// Stand-in for Unity Purchasing's ProductMetadata: the store's text for a product, here only its price as registered.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; private set; }
    }
}

namespace Welravia.InAppPurchases.Model
{
	/// <summary>
	/// A paid purchase, by SKU.
	/// </summary>
	public class Purchase
	{
		public Purchase(string sku)
		{
			Sku = sku;
		}

		public string Sku { get; private set; }
	}
}

namespace Welravia.InAppPurchases.Model
{
	/// <summary>
	/// A store product to buy, by SKU.
	/// </summary>
	public class InAppItem
	{
		public InAppItem(string sku, InAppItemType type)
		{
			Sku = sku;
			Type = type;
		}

		public string Sku { get; private set; }
		public InAppItemType Type { get; private set; }
	}
}

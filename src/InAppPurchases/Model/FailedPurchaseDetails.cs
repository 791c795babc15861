namespace Welravia.InAppPurchases.Model
{
	/// <summary>
	/// The item whose purchase failed and why.
	/// </summary>
	public class FailedPurchaseDetails
	{
		public FailedPurchaseDetails(InAppItem shopItem, FailureReason reason)
		{
			ShopItem = shopItem;
			Reason = reason;
		}

		public InAppItem ShopItem { get; private set; }
		public FailureReason Reason { get; private set; }
	}
}

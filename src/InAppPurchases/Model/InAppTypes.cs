namespace Welravia.InAppPurchases.Model
{
	/// <summary>
	/// BillingNotSupported is 0, so an unset failure reason reads as billing not supported.
	/// </summary>
	public enum FailureReason
	{
		BillingNotSupported,
		InValidItem
	}

	public enum InAppItemType
	{
		Consumable,
		NonConsumable
	}
}

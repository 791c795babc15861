using UnityEngine.Purchasing;
using Welravia.InAppPurchases.Model;
using Welravia.InAppPurchases.Signals;

namespace Welravia.InAppPurchases
{
	/// <summary>
	/// IShopService on the Google Play store: Initialize registers the coin packs' SKUs with their
	/// cost as price; Purchase dispatches PurchaseSuccessfulSignal or PurchaseFailedSignal.
	/// </summary>
	public class GooglePlayShop : IShopService
	{
		[Inject]
		public InAppItems InAppItems { get; set; }

		[Inject]
		public WelraVia.JB.IItem ItemPacks { get; set; }

		[Inject]
		public PurchaseSuccessfulSignal PurchaseSuccessfulSignal { get; set; }

		[Inject]
		public PurchaseFailedSignal PurchaseFailedSignal { get; set; }

		public void Initialize()
		{
			foreach (WelraVia.JB.ItemPack itemPack in ItemPacks.Values)
			{
				// Packs without a store product (no SKU in InAppItems) are not registered.
				if (itemPack.SKU != null && InAppItems.ContainsKey(itemPack.SKU))
				{
					BillingStore.AddProduct(itemPack.SKU, itemPack.Cost.ToString());
				}
			}
		}

		public void Purchase(InAppItem productToPurchase)
		{
			BillingStore.Purchase(productToPurchase.Sku,
				sku => PurchaseSuccessfulSignal.Dispatch(new Purchase(sku)),
				(sku, reason) => PurchaseFailedSignal.Dispatch(new FailedPurchaseDetails(productToPurchase,
					reason == PurchaseFailureReason.ProductUnavailable ? FailureReason.InValidItem : FailureReason.BillingNotSupported)));
		}
	}
}

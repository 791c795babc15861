/*
 * Runs when a purchase fails. It looks for the item pack whose SKU equals the failed item's Sku
 * and sends one monetization event carrying that pack's cost and SKU. The loop stops at the first
 * match, and nothing is sent if no pack matches.
 */
using strange.extensions.command.impl;

namespace Welravia.JB.Shop
{
	public class PurchaseFailedCommand : Command
	{
		[Inject]
		public Welravia.InAppPurchases.Model.FailedPurchaseDetails FailedPurchaseDetails { get; set; }

		[Inject]
		public WelraVia.JB.IPlayer Player { get; set; }

		[Inject]
		public WelraVia.JB.IItem ItemPacks { get; set; }

		[Inject]
		public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        public override void Execute()
        {
            foreach(var itemPack in ItemPacks.Values)

            if (itemPack.SKU == FailedPurchaseDetails.ShopItem.Sku)
            {
                    SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Monetization", "User tried to purchase but unsuccessful", "FailInBilling", itemPack.Cost, new Welravia.Analytics.Models.Dimension(1, itemPack.SKU)));

                    break;
            }
        }
	}
}

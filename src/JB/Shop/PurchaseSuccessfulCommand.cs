/*
 * Runs after a successful purchase. It marks the player as paying, then finds the first item pack
 * whose SKU equals the purchase's Sku. For that pack it adds its Number of coins, refreshes the
 * HUD and logs a monetization event. The player is marked paying even when no pack matches, and in
 * that case no coins are added.
 */
using WelraVia.JB;
using strange.extensions.command.impl;

namespace Welravia.JB.Shop
{
	public class PurchaseSuccessfulCommand : Command
	{
		[Inject]
		public WelraVia.JB.UpdateHUDSignal updateHUDSignal{ get; set; }

		[Inject]
		public Welravia.InAppPurchases.Model.Purchase Purchase { get; set; }

		[Inject]
		public WelraVia.JB.IPlayer Player { get; set; }

		[Inject]
		public WelraVia.JB.IItem ItemPacks { get; set; }

        [Inject]
        public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        public override void Execute()
        {
            Player.IsAPayingUser = true;

            foreach (var itemPack in ItemPacks.Values)
			{
				if (itemPack.SKU == Purchase.Sku)
				{
					Player.AddCoins(itemPack.Number);
					updateHUDSignal.Dispatch();
                    SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Monetization", "User purchased an item", "SuccessUserPurchase", itemPack.Cost, new Welravia.Analytics.Models.Dimension(1, itemPack.SKU)));

                    break;
                }
			}
		}
	}
}

using strange.extensions.command.impl;
using Welravia.InAppPurchases.Model;

namespace Welravia.InAppPurchases.Commands
{
	/// <summary>
	/// Hands the dispatched item to the shop service; the result comes back as a purchase signal.
	/// </summary>
	public class PurchaseInAppItemCommand : Command
	{
		[Inject]
		public InAppItem InAppItem { get; set; }

		[Inject]
		public IShopService ShopService { get; set; }

		public override void Execute()
		{
			ShopService.Purchase(InAppItem);
		}
	}
}

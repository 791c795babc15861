using Welravia.InAppPurchases.Model;

namespace Welravia.InAppPurchases
{
	public interface IShopService
	{
		/// <summary>
		/// Both members return void, so a purchase result can't come back from the Purchase call
		/// itself.
		/// </summary>
		void Purchase(InAppItem productToPurchase);
		void Initialize();
	}
}

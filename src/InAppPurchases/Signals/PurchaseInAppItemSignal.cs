using strange.extensions.signal.impl;
using Welravia.InAppPurchases.Model;

namespace Welravia.InAppPurchases.Signals
{
	/// <summary>
	/// Carries the item to buy from the store.
	/// </summary>
	public class PurchaseInAppItemSignal : Signal<InAppItem> {}
}

using strange.extensions.signal.impl;
using Welravia.InAppPurchases.Model;

namespace Welravia.InAppPurchases.Signals
{
	/// <summary>
	/// Carries a paid purchase.
	/// </summary>
	public class PurchaseSuccessfulSignal : Signal<Purchase> {}
}

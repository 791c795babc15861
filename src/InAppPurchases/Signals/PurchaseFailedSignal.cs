using strange.extensions.signal.impl;
using Welravia.InAppPurchases.Model;

namespace Welravia.InAppPurchases.Signals
{
	/// <summary>
	/// Carries a failed purchase and its reason.
	/// </summary>
	public class PurchaseFailedSignal : Signal<FailedPurchaseDetails> {}
}

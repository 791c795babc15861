using System.Collections.Generic;

namespace Welravia.InAppPurchases.Model
{
	/// <summary>
	/// The store products of the coin packs, SKU to item type.
	/// </summary>
	public class InAppItems : Dictionary<string, InAppItemType> {}
}

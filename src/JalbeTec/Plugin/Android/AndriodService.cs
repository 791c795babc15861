using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine.Purchasing;

namespace JalbeTec.Plugin.Android
{
	/// <summary>
	/// The device plugin: Adjust event tracking and the store's localized prices.
	/// </summary>
	public class AndriodService
	{
		public AndriodAdjust adjust = new AndriodAdjust();
		public AndriodInApp inApp = new AndriodInApp();
	}

	public class AndriodAdjust
	{
		public void TrackAdjustEvent(string eventName)
		{
			Adjust.trackEvent(new AdjustEvent(eventName));
		}
	}

	public class AndriodInApp
	{
		/// <summary>
		/// A new dictionary, SKU to store metadata, on every call.
		/// </summary>
		public Dictionary<string, ProductMetadata> GetLocalizationData()
		{
			return BillingStore.GetProductMetadata();
		}
	}
}

using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine.Purchasing;

namespace JalbeTec.Plugin.Android
{
	/// <summary>
	/// The device plugin: Adjust event tracking and the store's localized prices.
	/// </summary>
	public class AndroidService
	{
		public AndroidAdjust adjust = new AndroidAdjust();
		public AndroidInApp inApp = new AndroidInApp();
	}

	public class AndroidAdjust
	{
		public void TrackAdjustEvent(string eventName)
		{
			Adjust.trackEvent(new AdjustEvent(eventName));
		}
	}

	public class AndroidInApp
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

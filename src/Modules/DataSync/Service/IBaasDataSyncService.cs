using Welravia.Modules.DataSync.Model;

namespace Welravia.Modules.DataSync.Service
{
	public interface IBaasDataSyncService
	{
		/// <summary>
		/// Both methods take two pairs: key goes with jsonString and key2 with jsonString2; all are
		/// strings, so a misordered call still compiles.
		/// </summary>
		void SendActiveCollectionData(string key, string jsonString, string key2, string jsonString2);
		void SendActiveDeckData(string key, string jsonString, string key2, string jsonString2);
		void SendCurrentResourceCount();
		void SendIAPDetails(IAPDetails iapDetails);
		void SendShopPurchaseDetails(ShopPurchaseDetails shopPurchaseDetails);
		void SendReceivedPushNotificationDetails(ReceivedPushNotificationDetails pushNotificationDetails);
		void SendOfferwallDetails(OfferwallDetails offerwallDetails);
		void SendReceivedDailyBonusDetails();
	}
}

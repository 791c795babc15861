using GameSparks.Api.Requests;
using Newtonsoft.Json;
using UnityEngine;
using Welravia.Modules.DataSync;
using Welravia.Modules.DataSync.Model;
using Welravia.Modules.DataSync.Service;
using WelraVia.JB;

namespace Welravia.Modules.Impl.GSBaaS.DataSync
{
    /// <summary>
    /// Uploads the player's data to GameSparks, one LogEventRequest per report. Failures are only
    /// logged.
    /// </summary>
    public class DataSyncService : IBaasDataSyncService
    {
        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// Both attribute names come from the caller rather than being fixed here;
        /// SendActiveCollectionCommand passes Cards and Spells.
        /// </summary>
        public void SendActiveCollectionData(string key, string jsonString, string key2, string jsonString2)
        {
            Send(new LogEventRequest().SetEventKey("active_collection")
                .SetEventAttribute(key, jsonString)
                .SetEventAttribute(key2, jsonString2));
        }

        public void SendActiveDeckData(string key, string jsonString, string key2, string jsonString2)
        {
            Send(new LogEventRequest().SetEventKey("active_deck")
                .SetEventAttribute(key, jsonString)
                .SetEventAttribute(key2, jsonString2));
        }

        /// <summary>
        /// The whole consumables object goes as one JSON string under the Consumables attribute.
        /// </summary>
        public void SendCurrentResourceCount()
        {
            Send(new LogEventRequest().SetEventKey("resource_count")
                .SetEventAttribute("Consumables", JsonConvert.SerializeObject(Player.Consumables)));
        }

        public void SendIAPDetails(IAPDetails iapDetails)
        {
            Send(new LogEventRequest().SetEventKey("iap_details")
                .SetEventAttribute("Sku", iapDetails.Sku)
                .SetEventAttribute("Store", iapDetails.Store)
                .SetEventAttribute("Status", iapDetails.Status));
        }

        public void SendShopPurchaseDetails(ShopPurchaseDetails shopPurchaseDetails)
        {
            Send(new LogEventRequest().SetEventKey("shop_purchase")
                .SetEventAttribute("Type", shopPurchaseDetails.Type)
                .SetEventAttribute("Name", shopPurchaseDetails.Name)
                .SetEventAttribute("Cost", shopPurchaseDetails.Cost));
        }

        public void SendReceivedPushNotificationDetails(ReceivedPushNotificationDetails pushNotificationDetails)
        {
            Send(new LogEventRequest().SetEventKey("push_notification_received")
                .SetEventAttribute("MessageId", pushNotificationDetails.MessageId)
                .SetEventAttribute("NotificationType", pushNotificationDetails.NotificationType));
        }

        public void SendOfferwallDetails(OfferwallDetails offerwallDetails)
        {
            Send(new LogEventRequest().SetEventKey("offerwall_details")
                .SetEventAttribute("Status", offerwallDetails.Status)
                .SetEventAttribute("Currency", offerwallDetails.Currency)
                .SetEventAttribute("Credits", offerwallDetails.Credits));
        }

        /// <summary>
        /// Reads the player's current values at call time, so it must run after they are updated.
        /// </summary>
        public void SendReceivedDailyBonusDetails()
        {
            Send(new LogEventRequest().SetEventKey("daily_bonus_received")
                .SetEventAttribute("Type", Player.DailyBonusType)
                .SetEventAttribute("Value", Player.DailyBonusValue)
                .SetEventAttribute("ConsecutiveDays", Player.ConsecutiveDays));
        }

        /// <summary>
        /// Returns before the answer arrives; nothing is retried, and callers never learn whether
        /// the send succeeded.
        /// </summary>
        private void Send(LogEventRequest request)
        {
            request.Send((response) =>
            {
                if (response.HasErrors)
                {
                    Debug.Log("Data sync has errors: " + response.Errors.JSON);
                }
            });
        }
    }
}

using strange.extensions.command.impl;
using Welravia.Modules.DataSync.Model;
using Welravia.Modules.DataSync.Service;

namespace Welravia.Modules.DataSync.Controller
{
    /// <summary>
    /// Each report signal bound in MainContext hands its details to the data-sync method of the same name.
    /// </summary>
    public abstract class SendReportCommand : Command
    {
        /// <summary>
        /// Each subclass takes its own Details from the signal payload through injection.
        /// </summary>
        [Inject]
        public IBaasDataSyncService DataSyncService { get; set; }
    }

    public class SendIAPDataCommand : SendReportCommand
    {
        [Inject] public IAPDetails Details { get; set; }
        /// <summary>
        /// Returns before the server answers; failures surface only in the log.
        /// </summary>
        public override void Execute() { DataSyncService.SendIAPDetails(Details); }
    }

    public class SendShopPurchaseDetailsCommand : SendReportCommand
    {
        [Inject] public ShopPurchaseDetails Details { get; set; }
        public override void Execute() { DataSyncService.SendShopPurchaseDetails(Details); }
    }

    public class SendOfferwallDetailsCommand : SendReportCommand
    {
        [Inject] public OfferwallDetails Details { get; set; }
        public override void Execute() { DataSyncService.SendOfferwallDetails(Details); }
    }

    public class SendReceivedPushNotificationDetailsCommand : SendReportCommand
    {
        [Inject] public ReceivedPushNotificationDetails Details { get; set; }
        public override void Execute() { DataSyncService.SendReceivedPushNotificationDetails(Details); }
    }

    public class SendCurrentResourceCountCommand : SendReportCommand
    {
        /// <summary>
        /// No payload: the service reads the consumable counts from the player when it runs.
        /// </summary>
        public override void Execute() { DataSyncService.SendCurrentResourceCount(); }
    }

    public class SendReceivedDailyBonusDetailsCommand : SendReportCommand
    {
        /// <summary>
        /// No payload: type, value and streak are read from the player at send time.
        /// </summary>
        public override void Execute() { DataSyncService.SendReceivedDailyBonusDetails(); }
    }
}

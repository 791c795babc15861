namespace Welravia.Modules.DataSync.Model
{
    /// <summary>
    /// Settable after construction, unlike the other report models.
    /// </summary>
    public class ReceivedPushNotificationDetails
    {
        public string MessageId { get; set; }
        public string NotificationType { get; set; }
    }
}

namespace Welravia.Modules.PushNotifications
{
    /// <summary>
    /// Plain holder; the sender ID is stored as given.
    /// </summary>
    public class PushNotificationConfig
    {
        public string GCMSenderId { get; set; }
    }
}

using System.Collections.Generic;

namespace Welravia.Modules.PushNotifications
{
    /// <summary>
    /// A notification shown inside the game. MessageData holds notificationType, type and value.
    /// </summary>
    public class InGamePushNotification
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string TickerText { get; set; }
        public string MessageId { get; set; }
        public Dictionary<string, string> MessageData { get; set; }
    }
}

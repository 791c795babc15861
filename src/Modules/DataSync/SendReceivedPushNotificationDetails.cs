using strange.extensions.signal.impl;
using Welravia.Modules.DataSync.Model;

namespace Welravia.Modules.DataSync
{
    /// <summary>
    /// Its payload type is what SendReceivedPushNotificationDetailsCommand takes as Details.
    /// </summary>
    public class SendReceivedPushNotificationDetails : Signal<ReceivedPushNotificationDetails> {}
}

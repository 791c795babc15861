using strange.extensions.signal.impl;

namespace Welravia.Modules.PushNotifications
{
    /// <summary>
    /// Each dispatch carries one InGamePushNotification to its listeners.
    /// </summary>
    public class PushNotificationReceivedInGameSignal : Signal<InGamePushNotification> {}
}

using strange.extensions.command.impl;
using Welravia.Modules.PushNotifications.Service;

namespace Welravia.Modules.PushNotifications.Commands
{
    public class RegisterWithGCMCommand : Command
    {
        [Inject]
        public PushNotificationConfig PushNotificationConfig { get; set; }

        [Inject]
        public GCMRegistrationService GCMRegistrationService { get; set; }

        [Inject]
        public IPushNotificationProxyService PushNotificationProxyService { get; set; }

        /// <summary>
        /// Startup step 1. It never retains: when nobody is signed in yet, the device is
        /// registered once the proxy becomes available after sign-in, and the startup goes on.
        /// </summary>
        public override void Execute()
        {
            string pushId = GCMRegistrationService.GetRegistrationId(PushNotificationConfig.GCMSenderId);
            IPushNotificationProxyService proxy = PushNotificationProxyService;
            if (proxy.RegisterDeviceForPushNotifications(pushId) == PushNotificationRegistrationStatus.PROXY_NOT_AVAILABLE)
            {
                proxy.PushServiceProxyAvailable.AddOnce(() => proxy.RegisterDeviceForPushNotifications(pushId));
            }
        }
    }
}

/*
 * Gates GameSparks push-notification registration on a successful BaaS login and reports the
 * outcome in two steps. Initialize runs after injection: it creates both signals and subscribes to
 * the login service's success signal. That callback sets the logged-in flag and announces the
 * proxy as available. RegisterDeviceForPushNotifications then returns at once with either
 * not-available or in-progress, and the final result arrives later through
 * DeviceRegistrationStatus.
 */
using System;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Welravia.Modules.PushNotifications;
using Welravia.Modules.PushNotifications.Service;
using Welravia.Modules.Login.Service;
using strange.extensions.signal.impl;

namespace Welravia.Modules.Impl.GSBaaS.PushNotifications
{
    public class PushNotificationProxyService : IPushNotificationProxyService
    {
        /// <summary>
        /// Stays false until the login success signal fires; nothing in this class sets it back
        /// after that.
        /// </summary>
        private bool SuccessfullyLoggedIn;

        public PushNotificationProxyService()
        {
        }

        public Signal PushServiceProxyAvailable { get; set; }

        public Signal<PushNotificationRegistrationStatus> DeviceRegistrationStatus { get; set; }

        [Inject]
        public IBaasLoginService LoginService { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            SuccessfullyLoggedIn = false;
            PushServiceProxyAvailable = new Signal();
            DeviceRegistrationStatus = new Signal<PushNotificationRegistrationStatus>();
            // The signals above must exist before this listener can run, because OnLoginSuccess
            // dispatches PushServiceProxyAvailable.
            LoginService.SuccessfullyLoggedinSignal.AddListener(OnLoginSuccess);
        }

        private void OnLoginSuccess()
        {
            SuccessfullyLoggedIn = true;
            PushServiceProxyAvailable.Dispatch();
        }

        public PushNotificationRegistrationStatus RegisterDeviceForPushNotifications(string pushId)
        {
            try
            {
                // Before login no request is sent, so the caller gets PROXY_NOT_AVAILABLE straight
                // away and DeviceRegistrationStatus never fires for this call.
                if (!SuccessfullyLoggedIn)
                {
                    return PushNotificationRegistrationStatus.PROXY_NOT_AVAILABLE;
                }

                new PushRegistrationRequest()
                    .SetPushId(pushId)
                    .SetDurable(true)
                    .Send((response) =>
                    {
                        if (response.HasErrors)
                        {
                            DeviceRegistrationStatus.Dispatch(PushNotificationRegistrationStatus.PROXY_NOT_AVAILABLE);
                        }
                        else
                        {
                            DeviceRegistrationStatus.Dispatch(PushNotificationRegistrationStatus.SUCCESS);
                        }
                    });
                // In-progress only means the request was sent. Subscribers to
                // DeviceRegistrationStatus later receive SUCCESS, or PROXY_NOT_AVAILABLE if the
                // response has errors.
                return PushNotificationRegistrationStatus.In_PROGRESS;
            }
            catch (Exception)
            {
                // An exception while building or sending the request is reported as not available,
                // and no later status is dispatched.
                return PushNotificationRegistrationStatus.PROXY_NOT_AVAILABLE;
            }
        }
    }
}

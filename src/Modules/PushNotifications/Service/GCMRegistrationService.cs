using UnityEngine;

namespace Welravia.Modules.PushNotifications.Service
{
    /// <summary>
    /// The device side of push registration. No push service is reached from this machine, so
    /// the registration ID is made from the sender ID and the device's ID.
    /// </summary>
    public class GCMRegistrationService
    {
        public string GetRegistrationId(string senderId)
        {
            return senderId + ":" + SystemInfo.deviceUniqueIdentifier;
        }
    }
}

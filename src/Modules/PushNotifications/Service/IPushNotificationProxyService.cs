using strange.extensions.signal.impl;

namespace Welravia.Modules.PushNotifications.Service
{
	public interface IPushNotificationProxyService
	{
		Signal PushServiceProxyAvailable { get; set; }
		Signal<PushNotificationRegistrationStatus> DeviceRegistrationStatus { get; set; }
		/// <summary>
		/// The status is both returned here and exposed through DeviceRegistrationStatus.
		/// </summary>
		PushNotificationRegistrationStatus RegisterDeviceForPushNotifications(string pushId);
	}
}

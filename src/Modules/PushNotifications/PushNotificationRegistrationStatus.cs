namespace Welravia.Modules.PushNotifications
{
	public enum PushNotificationRegistrationStatus
	{
		/// <summary>
		/// SUCCESS is 0, so a status that is never assigned reads as success.
		/// </summary>
		SUCCESS,
		In_PROGRESS,
		PROXY_NOT_AVAILABLE
	}
}

namespace Com.Google.Android.Gms.Common.Api
{

	/// <summary>
	/// Any R passed to ResultCallback must implement this, so a callback can always call getStatus.
	/// </summary>
	public interface Result {
		Status getStatus();
	}
}

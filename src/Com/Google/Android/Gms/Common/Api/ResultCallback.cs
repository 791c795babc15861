namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// The constraint lets onResult read getStatus on its argument without a cast.
	/// </summary>
	public interface ResultCallback<R>
		where R : Result
	{
		void onResult(R arg_Result_1);
	}
}

using strange.extensions.signal.impl;

namespace Welravia.Modules.Login.Service
{
	public interface IBaasLoginService
	{
		/// <summary>
		/// The login and register calls return void; this signal is the only success notice the
		/// interface exposes.
		/// </summary>
		Signal SuccessfullyLoggedinSignal { get; }
		void LoginWithFB(string AuthToken);
		bool IsBaasAvailable();
		void RegisterWithCredentials(string email, string nickName, string password);
		void RegisterWithNewCredentials(string email, string nickName, string password);
	}
}

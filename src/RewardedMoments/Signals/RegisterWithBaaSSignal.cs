using strange.extensions.signal.impl;
using Welravia.Modules.Login;

namespace Welravia.RewardedMoments.Signals
{
    /// <summary>
    /// Carries the user name, display name and password of a new account.
    /// </summary>
    public class RegisterWithBaaSSignal : Signal<RegistrationCredentials> {}
}

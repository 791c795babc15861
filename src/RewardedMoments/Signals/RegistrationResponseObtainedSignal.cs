using strange.extensions.signal.impl;
using Welravia.Modules.Login;

namespace Welravia.RewardedMoments.Signals
{
    /// <summary>
    /// Carries the server's answer to a registration.
    /// </summary>
    public class RegistrationResponseObtainedSignal : Signal<RegistrationResponseDataObject> {}
}

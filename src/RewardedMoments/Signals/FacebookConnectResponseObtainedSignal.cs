using strange.extensions.signal.impl;
using Welravia.ThirdPartyServiceResolvers.Facebook;

namespace Welravia.RewardedMoments.Signals
{
    /// <summary>
    /// Carries the account connected through Facebook.
    /// </summary>
    public class FacebookConnectResponseObtainedSignal : Signal<FBConnectResponse> {}
}

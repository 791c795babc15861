namespace Welravia.ThirdPartyServiceResolvers.Facebook
{
    /// <summary>
    /// The account connected through Facebook.
    /// </summary>
    public class FBConnectResponse
    {
        public string DisplayName { get; set; }
    }
}

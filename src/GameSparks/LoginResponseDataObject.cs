namespace WelraVia.Gamesparks
{
    /// <summary>
    /// The server's answer to a log-in, as the Login scene's mediator receives it; that mediator
    /// reads no member of it yet.
    /// </summary>
    public class LoginResponseDataObject
    {
    }
}

namespace Welravia.Modules.Login
{
    /// <summary>
    /// What the registration popup sends: the e-mail as user name, the nickname as display name,
    /// and the password.
    /// </summary>
    public class RegistrationCredentials
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Password { get; set; }
    }
}

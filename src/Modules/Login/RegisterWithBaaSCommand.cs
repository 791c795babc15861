using strange.extensions.command.impl;
using Welravia.Modules.Login.Service;

namespace Welravia.Modules.Login
{
    public class RegisterWithBaaSCommand : Command
    {
        [Inject]
        public RegistrationCredentials Credentials { get; set; }

        [Inject]
        public IBaasLoginService LoginService { get; set; }

        /// <summary>
        /// The answer arrives later through RegistrationResponseObtainedSignal.
        /// </summary>
        public override void Execute()
        {
            // UserName is sent as the email, so a taken name falls back to a sign-in with the same
            // password.
            LoginService.RegisterWithCredentials(Credentials.UserName, Credentials.DisplayName, Credentials.Password);
        }
    }
}

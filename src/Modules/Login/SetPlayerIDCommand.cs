using strange.extensions.command.impl;
using WelraVia.JB;

namespace Welravia.Modules.Login
{
    public class SetPlayerIDCommand : Command
    {
        [Inject]
        public string PlayerID { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// PlayerID is injected as a plain string, the signal's payload.
        /// </summary>
        public override void Execute()
        {
            Player.SetPlayerID(PlayerID);
        }
    }
}

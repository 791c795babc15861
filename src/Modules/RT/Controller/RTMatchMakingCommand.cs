using strange.extensions.command.impl;
using Welravia.Modules.RT.Service;

namespace Welravia.Modules.RT.Controller
{
    public class RTMatchMakingCommand : Command
    {
        [Inject]
        public IBaasRTMultiplayerService MultiplayerService { get; set; }

        /// <summary>
        /// The answer arrives later through RTMatchMakingResponseReceivedSignal.
        /// </summary>
        public override void Execute()
        {
            // The command ends before an opponent is found; wait for the signal before reading
            // one.
            MultiplayerService.FetchOpponent();
        }
    }
}

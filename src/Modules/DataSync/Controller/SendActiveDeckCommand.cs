using Newtonsoft.Json;
using strange.extensions.command.impl;
using Welravia.Modules.DataSync.Service;
using WelraVia.JB;

namespace Welravia.Modules.DataSync.Controller
{
    public class SendActiveDeckCommand : Command
    {
        [Inject]
        public IBaasDataSyncService DataSyncService { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// The deck is the player's chosen characters and spell names, in the same form as the
        /// active collection.
        /// </summary>
        public override void Execute()
        {
            DataSyncService.SendActiveDeckData(
                "Cards", JsonConvert.SerializeObject(Player.Characters),
                "Spells", JsonConvert.SerializeObject(Player.SpellNames));
        }
    }
}

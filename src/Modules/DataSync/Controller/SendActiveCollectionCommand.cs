using System.Linq;
using Newtonsoft.Json;
using strange.extensions.command.impl;
using Welravia.Modules.DataSync.Service;
using WelraVia.JB.Collection;

namespace Welravia.Modules.DataSync.Controller
{
    public class SendActiveCollectionCommand : Command
    {
        [Inject]
        public IBaasDataSyncService DataSyncService { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public IActiveSpellCollection ActiveSpellCollection { get; set; }

        /// <summary>
        /// Cards go as a JSON list of characters, spells as a JSON list of names.
        /// </summary>
        public override void Execute()
        {
            // Whole character objects are serialized but only the spell keys, so the server gets
            // spell names alone. Cards and Spells become the attribute names.
            DataSyncService.SendActiveCollectionData(
                "Cards", JsonConvert.SerializeObject(ActiveCharacterCollection.Values.ToList()),
                "Spells", JsonConvert.SerializeObject(ActiveSpellCollection.Keys.ToList()));
        }
    }
}

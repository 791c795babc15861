/*
 * Runs on each PersistDataSignal dispatch, reusing pooled instances, and hands the save to the
 * injected persistence service.
 */
using WelraVia.JB.Persistence;
using strange.extensions.command.impl;
using strange.extensions.injector.api;

namespace WelraVia.JB.Main
{
    public class PersistDataCommand : Command
    {
        [Inject]
        public IPersistenceService PersistenceService { get; set; }

        public PersistDataCommand()
        {
        }

        public override void Execute()
        {
            PersistenceService.Persist();
        }
    }
}

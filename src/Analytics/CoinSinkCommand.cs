/*
 * A Strange command built like the coin-consumption one, but without gsContext, for coin-sink
 * details received through property injection.
 */
using strange.extensions.command.impl;
using WelraVia.JB;
using WelraVia.Analytics.Service;

namespace Welravia.Analytics
{    
    internal class CoinSinkCommand : Command
    {
        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IGSAnalyticsService GSAnalyticsService { get; set; }

        [Inject]
        public string itemname { get; set; }

        [Inject]
        public string type { get; set; }

        [Inject]
        public int amount { get; set; }

        [Inject]
        public string context { get; set; }

        public override void Execute()
        {
            // The command ends within Execute because Retain and Release run back to back, and no
            // injected value is used.
            Retain();
            Release();
        }
    }
}

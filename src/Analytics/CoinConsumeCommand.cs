/*
 * A Strange command that receives the player, the GameSparks analytics service and the details of
 * one coin consumption through property injection.
 */
using strange.extensions.command.impl;
using WelraVia.JB;
using WelraVia.Analytics.Service;

namespace Welravia.Analytics
{    
    internal class CoinConsumeCommand : Command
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

        [Inject]
        public string gsContext { get; set; }

        public override void Execute()
        {
            // Retain followed at once by Release ends the command inside Execute, so nothing runs
            // asynchronously and none of the injected values is read.
            Retain();
            Release();
        }
    }
}

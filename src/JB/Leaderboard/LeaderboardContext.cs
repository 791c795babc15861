/*
 * Signal-based context for the leaderboard scene. Its only explicit binding attaches
 * LeaderboardMediator to each LeaderboardView.
 */
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using WelraVia.JB.Shop;

namespace WelraVia.JB.Leaderboard
{
    public class LeaderboardContext : SignalContext
	{
        public LeaderboardContext(ContextView contextView) : base(contextView) { }

        protected override void mapBindings()
        {
            mediationBinder.Bind<LeaderboardView>().To<LeaderboardMediator>();
        }
    }
}

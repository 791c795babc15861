/*
 * Sets up dependency injection for the arena scene. Annotated classes under the two namespaces are
 * bound by scanning. The listed signals are bound as singletons, so every injection point receives
 * the same instance and a dispatch reaches every subscriber. Two of those signals are also tied to
 * commands.
 */
using WelraVia.JB.Deck;
using WelraVia.JB.Collection;
using WelraVia.JB.MatchMaking;
using strange.extensions.context.impl;
using UnityEngine;
using WelraVia.JB.Map;
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Arena
{
    public class ArenaContext : SignalContext
    {
        public ArenaContext(ContextView contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {

            // Picks up attributes such as [Mediates], so ArenaMediator is attached to ArenaView
            // without an explicit binding here.
            implicitBinder.ScanForAnnotatedClasses(new string[] { "WelraVia.JB" });
            implicitBinder.ScanForAnnotatedClasses(new string[] { "WelraVia.Deck" });

            injectionBinder.Bind<SetCharacterforLevelupSignal>().ToSingleton();
            injectionBinder.Bind<ShowHealPopupSignal>().ToSingleton();
            injectionBinder.Bind<SetActiveCollectionSignal>().ToSingleton();
            injectionBinder.Bind<SetActiveSpellCollectionSignal>().ToSingleton();
            injectionBinder.Bind<SetLeftCountSignal>().ToSingleton();
            injectionBinder.Bind<ShowGoToShopPopupSignal>().ToSingleton();
            injectionBinder.Bind<TutorialStep0CompletedSignal>().ToSingleton();
            injectionBinder.Bind<ShowDeckSelectionPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowSpellSelectionPopupSignal>().ToSingleton();
            injectionBinder.Bind<LoadEpisodeSignal>().ToSingleton();
            injectionBinder.Bind<LoadActiveGameSignal>().ToSingleton();
            // From here on, dispatching LoadActiveGameSignal or LoadEpisodeSignal runs the bound
            // command.
            commandBinder.Bind<LoadActiveGameSignal>().To<LoadActiveGameCommand>();
            commandBinder.Bind<LoadEpisodeSignal>().To<LoadEpisodeCommand>();


        }
    }
}

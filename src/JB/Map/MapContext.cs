/*
 * Sets up the map scene's Strange context. mapBindings registers annotated classes from the Map
 * and Deck namespaces, shared signals, one mediator and four signal-to-command bindings. Launch
 * starts the scene by dispatching StartMapSignal.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using WelraVia.JB.Map;
using WelraVia.JB.Deck;

namespace WelraVia.JB.Map
{
    public class MapContext : SignalContext
    {
        public MapContext(ContextView contextView) : base (contextView)
        {
        }

        protected override void mapBindings()
        {
            // Scanning binds the annotated classes found in these namespaces, such as
            // Mediates-tagged mediators.
            implicitBinder.ScanForAnnotatedClasses(new[] { "WelraVia.JB.Map" });
            implicitBinder.ScanForAnnotatedClasses(new[] { "WelraVia.JB.Deck" });

            // Bound as singletons so every injection point shares one signal instance, and a
            // single dispatch reaches all listeners.
            injectionBinder.Bind<ShowStoryPopupSignal> ().ToSingleton();
            injectionBinder.Bind<HighlightAreaSignal> ().ToSingleton();
            injectionBinder.Bind<ShowMapInputBlockerPopupSignal> ().ToSingleton();
            injectionBinder.Bind<HideMapInputBlockerPopupSignal> ().ToSingleton();
            injectionBinder.Bind<MapInputBlockerPopupClickedSignal> ().ToSingleton();
            injectionBinder.Bind<ShowConfigurationIssuePopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowDeckEmptyPopupSignal>().ToSingleton();
            injectionBinder.Bind<SetCharactersOnSpellPopupSignal> ().ToSingleton();
            injectionBinder.Bind<SetCharacterforLevelupSignal> ().ToSingleton();
            injectionBinder.Bind<ShowHealPopupSignal>().ToSingleton();
            injectionBinder.Bind<SetActiveCollectionSignal>().ToSingleton();
            injectionBinder.Bind<SetLeftCountSignal>().ToSingleton();   //spell selection

            mediationBinder.Bind<ActiveSpellCollectionView>().To<ActiveSpellCollectionMediator>();

            // Each dispatch of these signals runs a new instance of the bound command.
            commandBinder.Bind<StartMapSignal> ().To<StartMapCommand> ();
            commandBinder.Bind<ShowStorySignal> ().To<ShowStoryCommand> ();
            commandBinder.Bind<LoadActiveGameSignal>().To<LoadActiveGameCommand>();
            commandBinder.Bind<LoadNextEpisodeSignal>().To<LoadNextEpisodeCommand>();
        }

        /// <summary>
        /// Runs after the bindings are mapped; the dispatch runs StartMapCommand through its
        /// binding above.
        /// </summary>
        public override void Launch()
        {
            injectionBinder.GetInstance<StartMapSignal>().Dispatch();
        }
    }
}

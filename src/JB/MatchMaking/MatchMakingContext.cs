/*
 * Configures the match-making context. It scans two namespaces for annotated classes, binds the
 * listed signals as singletons, and maps two views to their mediators explicitly. It also declares
 * the two parameterless signals used to open the deck and spell selection popups.
 */
using strange.extensions.context.impl;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.Map;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;

namespace WelraVia.JB.MatchMaking
{
    public class MatchMakingContext : SignalContext
    {
        public MatchMakingContext(strange.extensions.context.impl.ContextView contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {
			
            // Scanning picks up classes marked with attributes such as Mediates, which is how
            // mediators like MapMediator get bound to their views.
            implicitBinder.ScanForAnnotatedClasses("WelraVia.JB");
			implicitBinder.ScanForAnnotatedClasses("WelraVia.Deck");

			// Singleton binding gives every injection the same signal instance, so a dispatch in
			// one class reaches the listeners added in another.
			injectionBinder.Bind<SetCharacterforLevelupSignal>().ToSingleton();
			injectionBinder.Bind<ShowHealPopupSignal>().ToSingleton();
			injectionBinder.Bind<SetActiveCollectionSignal>().ToSingleton();
			injectionBinder.Bind<SetActiveSpellCollectionSignal>().ToSingleton();
			injectionBinder.Bind<SetLeftCountSignal>().ToSingleton();
			injectionBinder.Bind<ShowGoToShopPopupSignal>().ToSingleton();
			injectionBinder.Bind<TutorialStep0CompletedSignal>().ToSingleton();
			injectionBinder.Bind<ShowDeckSelectionPopupSignal> ().ToSingleton ();
			injectionBinder.Bind<ShowSpellSelectionPopupSignal> ().ToSingleton ();
			mediationBinder.Bind<ActiveSpellCollectionView> ().To<ActiveSpellCollectionMediator> ();
			mediationBinder.Bind<SpellSelectionPopupView> ().To<SpellSelectionPopupMediator> ();
        }
    }

    public class ShowSpellSelectionPopupSignal : strange.extensions.signal.impl.Signal
	{

    }

    public class ShowDeckSelectionPopupSignal : strange.extensions.signal.impl.Signal
    {

    }
}

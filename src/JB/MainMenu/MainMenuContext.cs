/*
 * Sets up the dependency bindings for the main menu scene. mapBindings pairs views with mediators,
 * connects signals to commands, and binds many signals as singletons so every injection site
 * receives the same instance. ShowShopPopupSignal and UpdateHUDSignal are shared with other
 * contexts. OnRemove takes those shared bindings away again when this context is removed.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using WelraVia.JB.Common;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using WelraVia.JB.Quests;

namespace WelraVia.JB.MainMenu
{
		public class MainMenuContext : SignalContext
    {	public MainMenuContext(ContextView contextView) :base(contextView)
        {}
		protected override void mapBindings()
		{
			// Picks up classes in the WelraVia.JB namespace that declare their own bindings
			// through attributes, such as the [Mediates] notification popup mediator.
			implicitBinder.ScanForAnnotatedClasses ("WelraVia.JB");

			mediationBinder.Bind<WelraVia.JB.Spinner.SpinnerView>().To<WelraVia.JB.Spinner.SpinnerMediator>();
			mediationBinder.Bind< MainMenuView>().To<MainMenuMediator>();
			mediationBinder.Bind< ExitPopupView>().To<ExitPopupMediator>();
            mediationBinder.Bind<WelraVia.JB.MatchMaking.SpellSelectionPopupMediator>().To<WelraVia.JB.MatchMaking.SpellSelectionPopupView>();
            mediationBinder.Bind<WelraVia.JB.MatchMaking.SpellSelectionPopupView>().To<WelraVia.JB.MatchMaking.SpellSelectionPopupMediator>();
            // Pooled keeps ClaimQuestCommand instances for reuse instead of creating a new one on
            // every dispatch.
            commandBinder.Bind<WelraVia.JB.Quests.ClaimQuestSignal>().To<WelraVia.JB.Quests.ClaimQuestCommand>().Pooled();
            commandBinder.Bind<WelraVia.JB.HintPopups.CheckForHintsSignal>().To<WelraVia.JB.HintPopups.CheckForHintsCommand>();
            implicitBinder.ScanForAnnotatedClasses ("WelraVia.Deck");
            injectionBinder.Bind<WelraVia.JB.Deck.SetCharacterforLevelupSignal>().ToSingleton();
            injectionBinder.Bind<WelraVia.JB.Deck.ShowHealPopupSignal>().ToSingleton();
            injectionBinder.Bind<WelraVia.JB.Deck.SetActiveCollectionSignal>().ToSingleton();
            injectionBinder.Bind<WelraVia.JB.Deck.SetActiveSpellCollectionSignal>().ToSingleton();
            injectionBinder.Bind<WelraVia.JB.Deck.SetLeftCountSignal>().ToSingleton();
            injectionBinder.Bind<WelraVia.JB.Deck.ShowGoToShopPopupSignal>().ToSingleton();

            injectionBinder.Bind<WelraVia.JB.Deck.TutorialStep0CompletedSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.MatchMaking.ShowDeckSelectionPopupSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.MatchMaking.ShowSpellSelectionPopupSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.Map.LoadActiveGameSignal>().ToSingleton();

			injectionBinder.Bind<QuestClaimedSignal>().ToSingleton();
            injectionBinder.Bind<ShowTournamentPopupSignal>().ToSingleton();
			injectionBinder.Bind<MultiDeck.InitializeDecksSignal>().ToSingleton();
			// InitializeDecksSignal is bound both as a singleton and to a command, so dispatching
			// the injected instance runs InitializeDecksCommand.
			commandBinder.Bind<MultiDeck.InitializeDecksSignal>().To<MultiDeck.InitializeDecksCommand>();
            // Removing any earlier binding first lets the signal be rebound as a cross-context
            // singleton, so other contexts inject this same instance.
            injectionBinder.Unbind<ShowShopPopupSignal>();
            injectionBinder.Bind<ShowShopPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Unbind<UpdateHUDSignal>();
            injectionBinder.Bind<UpdateHUDSignal>().ToSingleton().CrossContext();
            mediationBinder.Bind<ShowHintPopupView>().To<ShowHintPopupMediator>();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            injectionBinder.CrossContextBinder.Unbind<ShowShopPopupSignal>();
            injectionBinder.CrossContextBinder.Unbind<UpdateHUDSignal>();
        }
    }
}

/*
 * Sets up the game scene's dependency injection under StrangeIoC. It scans for annotated classes,
 * binds the game's signals as shared singletons, ties signals to the commands they run, and binds
 * popup views to their mediators. Once mapping is done, Launch starts the match by dispatching
 * StartGameSignal.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using WelraVia.JB.Game;
using strange.extensions.context.api;
using WelraVia.JB.Episodes;


namespace WelraVia.JB.Game
{
	public class GameContext : SignalContext
	{

    	public GameContext(ContextView contextView) : base(contextView)
		{
		}
		
		protected override void mapBindings()
		{
			// Picks up annotations such as [Mediates] on classes in this namespace, which is how
			// AINewView reaches AINewMediator.
			implicitBinder.ScanForAnnotatedClasses(new [] {
				"WelraVia.JB.Game"
			});

            // Singleton bindings give every class that injects a signal the same instance. A
            // Dispatch in one class therefore reaches listeners added in another, as with the AI
            // request and reply pairs handled by AINewMediator.
            injectionBinder.Bind<SetAISpellsSignal>().To<SetAISpellsSignal>().ToSingleton();
            injectionBinder.Bind<InitializeAISignal>().ToSingleton();
            injectionBinder.Bind<InitializeNewAISignal>().To<InitializeNewAISignal>().ToSingleton();
            injectionBinder.Bind<SpellStrategyAISignal>().To<SpellStrategyAISignal>().ToSingleton();
			injectionBinder.Bind<DeployCharactersThroughAISignal>().To<DeployCharactersThroughAISignal>().ToSingleton();
            injectionBinder.Bind<SetAttackThroughAISignal>().To<SetAttackThroughAISignal>().ToSingleton();
            injectionBinder.Bind<SetAttackSignalBack>().To<SetAttackSignalBack>().ToSingleton();

            injectionBinder.Bind<SetMowgliAttackThroughAISignal>().To<SetMowgliAttackThroughAISignal>().ToSingleton();
            injectionBinder.Bind<SetMowgliAttackSignalBack>().To<SetMowgliAttackSignalBack>().ToSingleton();

            injectionBinder.Bind<SetEpisodeNameSignal>().ToSingleton();
            injectionBinder.Bind<SetCharacterCountSignal>().ToSingleton();
			injectionBinder.Bind<EndTurnSignal>().ToSingleton();
			injectionBinder.Bind<PlayerReadySignal>().ToSingleton();
			injectionBinder.Bind<LaneSelectedSignal>().ToSingleton();
			injectionBinder.Bind<ShowLanesSignal>().ToSingleton();
			injectionBinder.Bind<HideLanesSignal>().ToSingleton();
            injectionBinder.Bind<SpellTutorialStep0CompletedSignal>().ToSingleton();

            injectionBinder.Bind<ShowDailyBonusPopupSignal>().ToSingleton();
            injectionBinder.Bind<CharacterNumber>().ToSingleton();
			injectionBinder.Bind<ShowMultiplayerIntroPopupSignal>().ToSingleton();
			injectionBinder.Bind<ShowMissionIntroPopupSignal>().ToSingleton();
			injectionBinder.Bind<CharactersInstantiatedSignal>().ToSingleton();
            injectionBinder.Bind<DisableUISignal>().ToSingleton();

			injectionBinder.Bind<WelraVia.JB.Deck.SetCharacterforLevelupSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.Shop.SetCharacterForUnlockSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.Deck.ShowGoToShopPopupSignal>().ToSingleton();
			injectionBinder.Bind<WelraVia.JB.Shop.ShopTutorialStep0CompletedSignal>().ToSingleton();
			injectionBinder.Bind<PlacePlayerCharactersAtEntryPointsSignal>().ToSingleton();
			injectionBinder.Bind<UpdateHUDSignal> ().ToSingleton ();

			// A command binding creates the command whenever its signal is dispatched and injects
			// the signal's payload into the command's properties. For example, the bool from
			// ContinueBeyondGameSignal becomes ContinueBeyondGameCommand.Won.
			commandBinder.Bind<ReadyUpMultiplayerMatch>().To<ReadyUpMultiplayerMatchCommand>();

			commandBinder.Bind<SetAISpellsSignal>().To<SetAISpellsCommand>();
            // Pooled reuses command instances instead of creating a new one per dispatch.
            commandBinder.Bind<DeploySpellSignal>().To<DeploySpellCommand>().Pooled();
            commandBinder.Bind<SetStrategySignal>().To<SetStrategyCommand>();
            
            commandBinder.Bind<StartGameSignal>().To<StartGameCommand>();
			// Once drops the binding after its first dispatch, so within this context the match is
			// settled and characters are created a single time.
			commandBinder.Bind<ContinueBeyondGameSignal>().To<ContinueBeyondGameCommand>().Once();
			commandBinder.Bind<DeployCharacterSignal>().To<DeployCharacterCommand>();
			commandBinder.Bind<InstantiateCharactersSignal>().To<InstantiateCharactersCommand>().Once();
			commandBinder.Bind<EnableUISignal>().To<EnableUICommand>().Pooled();
			commandBinder.Bind<ShootParticleFromToSignal>().To<ShootParticleFromToCommand>().Pooled();

			// The Deck and Shop popup views lie outside the scanned namespace, so they need
			// explicit mediator bindings.
			mediationBinder.Bind<InputBlockerPopupView> ().To<InputBlockerPopupMediator> ();
			mediationBinder.Bind<WelraVia.JB.Deck.LevelUpPopupView> ().To<WelraVia.JB.Deck.LevelUpPopupMediator> ();
			mediationBinder.Bind<WelraVia.JB.Shop.UnlockPopupView> ().To<WelraVia.JB.Shop.UnlockPopupMediator> ();
		}

        /// <summary>
        /// Runs StartGameCommand through the command binding above.
        /// </summary>
        public override void Launch()
        {
            injectionBinder.GetInstance<StartGameSignal>().Dispatch();
        }
    }
}

/*
 * Builds the application's root dependency graph and start-up flow. mapBindings first scans
 * WelraVia.JB for annotated classes and adds the asset bundle module's bindings. It then binds
 * signals, services and configuration objects, most as cross-context singletons so child contexts
 * resolve the same instances, and maps signals to the commands that run when they are dispatched.
 * The static ProjectName must be set before mapBindings runs, because it seeds
 * ProjectConfiguration. Launch dispatches StartMainSignal, whose one-shot command sequence loads
 * configuration and game data and ends in StartMainCommand, and then resolves the RewardService
 * singleton.
 */
#region using

using GameSparks.Api.Requests;
using GameSparks.RT;
using WelraVia.Analytics.Service;
using WelraVia.JB.Achievements;
using WelraVia.JB.Arena;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using WelraVia.JB.Game;
using WelraVia.JB.HintPopups;
using WelraVia.JB.Leaderboard;
using WelraVia.JB.MainMenu;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.OffLine;
using WelraVia.JB.Quests;
using WelraVia.JB.Shop;
using WelraVia.JB.ShowHintPopup;
using WelraVia.JB.LevelUp;
using WelraVia.JB.Persistence;
using Welravia.Analytics;
using Welravia.Analytics.ResourceTracker;
using Welravia.Modules.AssetBundles;
using Welravia.Modules.DailyBonus;
using Welravia.Modules.DailyBonus.Service;
using Welravia.Modules.DataSync;
using Welravia.Modules.DataSync.Controller;
using Welravia.Modules.DataSync.Service;
using Welravia.Modules.Impl.GSBaaS.DataSync;
using Welravia.Modules.Impl.GSBaas.Leaderboard.Service;
using Welravia.Modules.Impl.GSBaaS.PushNotifications;
using Welravia.Modules.Impl.GSBaaS.RT;
using Welravia.Modules.Impl.GSBaaS.Tournament;
using Welravia.Modules.Leaderboard;
using Welravia.Modules.Leaderboard.Controller;
using Welravia.Modules.Login;
using Welravia.Modules.PushNotifications;
using Welravia.Modules.PushNotifications.Service;
using Welravia.Modules.RewardedMoments.Test;
using Welravia.Modules.RT;
using Welravia.Modules.RT.Controller;
using Welravia.Modules.RT.Service;
using Welravia.Modules.Tournament;
using Welravia.Modules.Tournament.Controller;
using Welravia.Modules.Tournament.Signals;
using Welravia.RewardedMoments.Commands;
using Welravia.RewardedMoments.Model;
using Welravia.RewardedMoments.Service;
using Welravia.RewardedMoments.Signals;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;

#endregion using

namespace WelraVia.JB.Main
{
    /// <summary>
    /// As a signal context, dispatching a signal that commandBinder maps to a command creates and
    /// executes that command, with its [Inject] members filled from injectionBinder.
    /// </summary>
    public class MainContext : SignalContext
    {
        /// <summary>
        /// Static so it can be assigned before the context instance exists; mapBindings passes it
        /// unchanged into the ProjectConfiguration constructor, so it must already hold the
        /// selected project name at that point.
        /// </summary>
        public static string ProjectName;

        /// <summary>
        /// Assigned in Launch from the injection binder; resolving it there makes the RewardService
        /// singleton exist from launch rather than from its first injection.
        /// </summary>
        public RewardService neverUseThis;

        public MainContext(ContextView contextView) : base(contextView)
        {

        }

        /// <summary>
        /// Signals are bound as singletons so that the instance a class injects and dispatches is
        /// the same instance a mapped command listens on.
        /// </summary>
        protected override void mapBindings()
        {
            // The scan picks up attribute-marked classes under this namespace prefix, such as
            // MainMediator with its [Mediates(typeof(MainView))], which is why no explicit
            // mediationBinder line exists for MainView.
            implicitBinder.ScanForAnnotatedClasses(new[] { "WelraVia.JB" });

			// Lets the asset bundle module register its own bindings into this context before the
			// rest are made.
			var assetBundlesBindings = new AssetBundlesBindings(this);
			assetBundlesBindings.Bind ();

            #region RewardedMoment

            // Binds the rewarded-moment block only when no RewardService binding is visible yet,
            // so a binding already present, for example one made cross-context by another context,
            // is not bound a second time.
            if (injectionBinder.GetBinding<RewardService>() == null)
            {
                // The config is built once here and bound by value, so every context injecting
                // RewardConfig receives this one object; the user id is taken from the device's
                // unique identifier.
                injectionBinder.Bind<RewardConfig>().ToValue(new RewardConfig()
                {
                    IronSourceAppKey = "YOUR_IRONSOURCE_APP_KEY",
                    UniqueUserId = SystemInfo.deviceUniqueIdentifier,
                    AppsFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY",
                    AppPackageName = "com.example.JB"
                }).ToSingleton().CrossContext();


                // Request and success signals for rewards, followed by the same pair for the offer
                // wall; their command mappings are made further down.
                injectionBinder.Bind<EarnRewardSignal>().ToSingleton().CrossContext();
                injectionBinder.Bind<RewardEarnSuccessSignal>().ToSingleton().CrossContext();

                injectionBinder.Bind<EarnThroughOfferWallSignal>().ToSingleton().CrossContext();
                injectionBinder.Bind<OfferWallRewardEarnSuccessSignal>().ToSingleton().CrossContext();

                injectionBinder.Bind<RewardService>().ToSingleton().CrossContext();

            }
            #endregion


            injectionBinder.Bind<UpdateSpellDeckSignal>().ToSingleton().CrossContext();
            
            #region Daily Bonus

            injectionBinder.Bind<WonDailyBonusPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ConsumeDailyBonusSignal>().ToSingleton().CrossContext();
            // Each dispatch of ConsumeDailyBonusSignal constructs a new WonDailyBonusCommand,
            // because this mapping is not Pooled().
            commandBinder.Bind<ConsumeDailyBonusSignal>().To<WonDailyBonusCommand>();

            injectionBinder.Bind<UpdatePlayerConsumablesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddToPlayerConsumablesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoveFromPlayerConsumablesSignal>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<WelraVia.JB.Shop.SendCharacterCardViewSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateShopSignal>().ToSingleton().CrossContext();

            // Interface-to-implementation bindings: classes that inject IBaasDailyBonusService or
            // IPlayerService receive the one shared DailyBonusService or PlayerService.
            injectionBinder.Bind<IBaasDailyBonusService>().To<DailyBonusService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPlayerService>().To<PlayerService>().ToSingleton().CrossContext();
            
            #endregion Daily Bonus

            
            #region Push Notifications

            injectionBinder.Bind<IPushNotificationProxyService>().To<PushNotificationProxyService>().ToSingleton().CrossContext();
            // Bound by value, so one PushNotificationConfig instance is shared across contexts.
            injectionBinder.Bind<PushNotificationConfig>().ToValue(new PushNotificationConfig() { GCMSenderId = "YOUR_GCM_SENDER_ID" }).ToSingleton().CrossContext();
            injectionBinder.Bind<GCMRegistrationService>().ToSingleton().CrossContext();

            #endregion

            // Mapped outside the RewardService guard, so these command mappings are registered in
            // this context whether or not the guarded block ran.
            commandBinder.Bind<OfferWallRewardEarnSuccessSignal>().To<OfferWallRewardEarnSuccessCommand>();

            commandBinder.Bind<EarnThroughOfferWallSignal>().To<EarnThroughOfferWallCommand>();
            commandBinder.Bind<EarnRewardSignal>().To<EarnRewardCommand>();

            // Built from the static ProjectName at mapping time; reassigning ProjectName later
            // does not change the string already passed in here.
            ProjectConfiguration projectConfiguration = new ProjectConfiguration(ProjectName);

            injectionBinder.Bind<ProjectConfiguration>().ToValue(projectConfiguration).ToSingleton().CrossContext();
            // Bound without a value, so the injector creates each of these on first request and
            // then shares that instance.
            injectionBinder.Bind<ShopConfiguration>().ToSingleton().CrossContext();
            injectionBinder.Bind<SceneConfiguration>().ToSingleton().CrossContext();
            injectionBinder.Bind<RunningHint>().ToSingleton().CrossContext();

            #region Deck

            injectionBinder.Bind<SetLeftCountSignal>().ToSingleton().CrossContext();

            #endregion Deck

            #region DailyBonus

            injectionBinder.Bind<DailyBonusResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowDailyBonusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DailyBonusResponseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetDailyBonusSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<GetDailyBonusSignal>().To<Welravia.Modules.DailyBonus.Controller.GetDailyBonusCommand>();

            #endregion DailyBonus

            #region Arena

            // Concrete types bound to themselves, which makes them injectable singletons without
            // an interface.
            injectionBinder.Bind<OpponentsService>().To<OpponentsService>().ToSingleton().CrossContext();

            #endregion Arena


            #region Quests

            injectionBinder.Bind<QuestService>().To<QuestService>().ToSingleton().CrossContext();

            #endregion

            #region Replay


            injectionBinder.Bind<ArenaService>().To<ArenaService>().ToSingleton().CrossContext();


            injectionBinder.Bind<TutorialService>().ToSingleton().CrossContext();

            #endregion Replay

            #region Episodes

            injectionBinder.Bind<LoadEpisodeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadActiveMapSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckCharactersLevelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckForQuestSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateEpisodeSignal>().ToSingleton().CrossContext();

            #endregion Episodes

            #region Popup

            injectionBinder.Bind<ShowInputBlockerPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<HideInputBlockerPopupSignal>().ToSingleton().CrossContext();

            #endregion Popup

            injectionBinder.Bind<SetNewMultiplayerBattleSignal>().ToSingleton().CrossContext();

            #region Ensemble

            injectionBinder.Bind<SpellsSelectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DestroyPrevDeckCards>().ToSingleton().CrossContext();
            injectionBinder.Bind<SpellDeploymentStatusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeploySpellSignal>().ToSingleton().CrossContext();

            #endregion Ensemble

            #region Selects

            injectionBinder.Bind<SendAnalyticsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAnalyticsService>().To<AnalyticsService>().ToSingleton().CrossContext();

            #endregion Selects

            #region MultiDeckImpl
            injectionBinder.Bind<SaveDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetCharDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSpellDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetMultiDeckSignal>().ToSingleton().CrossContext();
            // Pooled() reuses command instances across dispatches instead of constructing one per
            // dispatch, so these commands must not rely on state left over from a previous run.
            commandBinder.Bind<GetMultiDeckSignal>().To<LoadDeckCommand>().Pooled();
            commandBinder.Bind<SaveDeckSignal>().To<SaveDeckCommand>().Pooled();
            // A single MultiDeckClass is created here and handed to every IMultiDeck consumer,
            // whereas MultiDeckService is created by the injector on first request.
            injectionBinder.Bind<IMultiDeck>().ToValue(new MultiDeckClass()).ToSingleton().CrossContext();
            injectionBinder.Bind<IMultiDeckService>().To<MultiDeckService>().ToSingleton().CrossContext();

            #endregion

            #region Shop
            injectionBinder.Bind<ShopIntializeSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<ShopIntializeSignal>().To<InitShopCommand>();

            #endregion

            #region Hints

            injectionBinder.Bind<QuestsVisitedSignal>().ToSingleton().CrossContext();
            // Not CrossContext, so only this context's injector resolves CheckForHintsSignal;
            // other contexts get no binding for it from here.
            injectionBinder.Bind<CheckForHintsSignal>().ToSingleton();

            #endregion Hints

            #region MainMenu

			injectionBinder.Bind<EmptyDeckSignal>().ToSingleton().CrossContext();

            #endregion MainMenu

            #region Match 3

            injectionBinder.Bind<SetPlayerIDSignal>().ToSingleton().CrossContext();


            #region Signals

            injectionBinder.Bind<ShowStatisticsPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowMissionIntroPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowMissionOutroPopupSignal>().ToSingleton().CrossContext();

            #endregion Signals

            #region Login

            injectionBinder.Bind<RegistrationResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RegisterWithBaaSSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FacebookConnectResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PushNotificationReceivedInGameSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckForDailyBonusSignal>().ToSingleton().CrossContext();

            #endregion Login

            #region
            // Explicit mediation binding: when a RewardTestView registers with the context, a
            // RewardTestMediator is attached to it.
            mediationBinder.Bind<RewardTestView>().To<RewardTestMediator>();
            #endregion
            #endregion Match 3

            #region Commands

            #region Match3 And Meta

            commandBinder.Bind<SetPlayerIDSignal>().To<SetPlayerIDCommand>();
            commandBinder.Bind<LoadEpisodeSignal>().To<LoadEpisodeCommand>();
            commandBinder.Bind<LoadActiveMapSignal>().To<LoadActiveMapCommand>();
            commandBinder.Bind<CheckCharactersLevelSignal>().To<CheckCharactersLevelCommand>();
            // Pooled like the deck commands, so quest checks reuse command instances between
            // dispatches.
            commandBinder.Bind<CheckForQuestSignal>().To<CheckForQuestCommand>().Pooled();
            commandBinder.Bind<UpdateEpisodeSignal>().To<UpdateEpisodeCommand>();
            commandBinder.Bind<SetNewMultiplayerBattleSignal>().To<SetNewMultiplayerBattleCommand>();

            #endregion Match3 And Meta


            #region Persist 

            injectionBinder.Bind<PersistDataSignal>().ToSingleton().CrossContext();
            // Pooled, so repeated persist requests reuse PersistDataCommand instances;
            // MainMediator dispatches this signal whenever MainView raises its persist signal.
            commandBinder.Bind<PersistDataSignal>().To<PersistDataCommand>().Pooled();

            #endregion


            commandBinder.Bind<SendAnalyticsSignal>().To<SendAnalyticsCommand>().Pooled();


            #region Hint Popup

            commandBinder.Bind<QuestsVisitedSignal>().To<QuestsVisitedCommand>();

            #endregion


            #region Login

            commandBinder.Bind<RegisterWithBaaSSignal>().To<RegisterWithBaaSCommand>();
            // Login code that injects IBaasLoginService receives the shared LoginService from the
            // GSBaaS implementation namespace.
            injectionBinder.Bind<Welravia.Modules.Login.Service.IBaasLoginService>().To<Welravia.Modules.Impl.GSBaaS.Login.LoginService>().ToSingleton().CrossContext();

            #endregion

            #region MainMenu

            commandBinder.Bind<EmptyDeckSignal>().To<EmptyDeckCommand>();
            commandBinder.Bind<UpdatePlayerConsumablesSignal>().To<UpdatePlayerConsumablesCommand>();
            commandBinder.Bind<AddToPlayerConsumablesSignal>().To<AddToPlayerConsumablesCommand>();
            commandBinder.Bind<RemoveFromPlayerConsumablesSignal>().To<RemoveFromPlayerConsumablesCommand>();
            // When DailyBonusResponseObtainedSignal, bound earlier, is dispatched, this command
            // updates the daily bonus variables.
            commandBinder.Bind<DailyBonusResponseObtainedSignal>().To<Welravia.Modules.DailyBonus.Controller.UpdateDailyBonusVariablesCommand>();

            #endregion MainMenu

            #region Match3Game (Actual Game)

            injectionBinder.Bind<EndGameSignal>().ToSingleton().CrossContext();
            // Dispatching EndGameSignal from any context runs EndGameCommand, because the signal
            // is a cross-context singleton.
            commandBinder.Bind<EndGameSignal>().To<EndGameCommand>();

            injectionBinder.Bind<CharacterDiedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SpawnCharacterSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<HurtCharacterSignal>().ToSingleton().CrossContext();

            #endregion Match3Game (Actual Game)

            #region Hint Popups

            injectionBinder.Bind<AchievementsVisitedSignal>().ToSingleton().CrossContext();


            injectionBinder.Bind<ShowAchievementsPopupSignal>().ToSingleton().CrossContext();

            commandBinder.Bind<AchievementsVisitedSignal>().To<AchievementsVisitedCommand>();

            #region New Hint System

            injectionBinder.Bind<VisitAchievementsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<VisitMatchMakingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<VisitQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<VisitDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<VisitShopSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<HintPopupSignal>().ToSingleton().CrossContext();
            // Like CheckForHintsSignal, this binding stays local to this context.
            injectionBinder.Bind<SpinnerModuleSignal>().ToSingleton();

            #endregion New Hint System

            #endregion Hint Popups

            #region Tournament

            injectionBinder.Bind<TournamentActionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerRegisteredTournamentListResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RegistrableTournamentListResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayTournamentResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CompleteTournamentListResponseObtainedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PostMatchResultSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetBaasIDsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TournamentRewardClaimResponseObtainedSignal>().ToSingleton().CrossContext();
            #region Player Rewards

            injectionBinder.Bind<PlayerRewardsSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<PlayerRewardsSignal>().To<PlayerRewardsCommand>();

            #endregion

            injectionBinder.Bind<SpinnerOptionSignal>().ToSingleton().CrossContext();
            
            // One Match, constructed with five empty strings, is shared by every injection point
            // in every context, so they all see the same object.
            injectionBinder.Bind<Match>().ToValue(new Match(string.Empty,string.Empty ,string.Empty,string.Empty, string.Empty)).ToSingleton().CrossContext();

            commandBinder.Bind<SetBaasIDsSignal>().To<SetBaasIDsCommand>();
            commandBinder.Bind<PostMatchResultSignal>().To<PostMatchResultCommand>();
            commandBinder.Bind<TournamentActionSignal>().To<TournamentActionCommand>();

            // Tournament commands and views injecting IBaasTournamentService all share this one
            // TournamentService.
            injectionBinder.Bind<IBaasTournamentService>().To<TournamentService>().ToSingleton().CrossContext();

            #endregion Tournament
            #region RTMatch

            injectionBinder.Bind<IBaasRTMultiplayerService>().To<RTMultiplayerService>().ToSingleton().CrossContext();
            injectionBinder.Bind<RTMatchMakingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RTMatchMakingResponseReceivedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DiedCharacterDetailsSignal>().ToSingleton().CrossContext();
            // Dispatching RTMatchMakingSignal runs RTMatchMakingCommand; responses arrive through
            // the separately bound RTMatchMakingResponseReceivedSignal.
            commandBinder.Bind<RTMatchMakingSignal>().To<RTMatchMakingCommand>();


            #endregion RTMatch

            #region Leaderboard
            injectionBinder.Bind<GetLeaderboardSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LeaderboardResponseObtainedSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<GetLeaderboardSignal>().To<GetLeaderboardCommand>();
            // Bound without ToSingleton or CrossContext, so each injection receives a new
            // LeaderboardService and other contexts do not see this binding.
            injectionBinder.Bind<IBaasLeaderboardService>().To<LeaderboardService>();
            #endregion

            #region Data Sync

			injectionBinder.Bind<SendActiveCollectionSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SendActiveDeckSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<SendActiveCollectionSignal>().To<SendActiveCollectionCommand>();
            commandBinder.Bind<SendActiveDeckSignal>().To<SendActiveDeckCommand>();

			// Like the leaderboard service, this gives a fresh DataSyncService per injection and
			// stays local to this context.
			injectionBinder.Bind<IBaasDataSyncService>().To<DataSyncService>();

            injectionBinder.Bind<SendIAPDataSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCurrentResourceCountSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendOfferwallDetailsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendShopPurchaseDetailsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendReceivedDailyBonusDetails>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendReceivedPushNotificationDetails>().ToSingleton().CrossContext();
            commandBinder.Bind<SendIAPDataSignal>().To<SendIAPDataCommand>();
            commandBinder.Bind<SendCurrentResourceCountSignal>().To<SendCurrentResourceCountCommand>();
            commandBinder.Bind<SendOfferwallDetailsSignal>().To<SendOfferwallDetailsCommand>();
            commandBinder.Bind<SendShopPurchaseDetailsSignal>().To<SendShopPurchaseDetailsCommand>();
            commandBinder.Bind<SendReceivedDailyBonusDetails>().To<SendReceivedDailyBonusDetailsCommand>();
            commandBinder.Bind<SendReceivedPushNotificationDetails>().To<SendReceivedPushNotificationDetailsCommand>();
            #endregion Data Sync



            #endregion Commands




			// InSequence runs these commands one after another, and each starts only after the
			// previous one finishes, including commands that retain themselves for asynchronous
			// work; a command that fails stops the chain. RegisterWithGCMCommand runs first and
			// StartMainCommand last, after configuration, collections, coin packs, potions,
			// players, level-up config, healing, quests, tutorial, achievements, arena and asset
			// bundle updates. Once() removes the mapping after the first dispatch, so dispatching
			// StartMainSignal again does not rerun the chain.
			commandBinder.Bind<StartMainSignal>()
			.InSequence()
            .To<Welravia.Modules.PushNotifications.Commands.RegisterWithGCMCommand>()
			.To<LoadConfigurationCommand>()
			.To<LoadCharacterCollectionsCommand>()
			.To<LoadCoinPackCommand>()
			.To<LoadPotionCommand>()
			.To<LoadPlayersCommand>()
            .To<LoadLevelUpConfigCommand>()
			.To<HealWithTimeCommand>()
			.To<BindQuestsCommand>()
			.To<LoadTutorialDataCommand>()
			.To<LoadAchievementsDataCommand>()
			.To<BindArenaCommand>()
			.To<UpdateAllAssetBundlesCommand>()
			.To<StartMainCommand>()
			.Once();
        }

        /// <summary>
        /// Runs after mapBindings. The start signal is dispatched before RewardService is resolved,
        /// so the first commands of the sequence can run before that singleton exists.
        /// </summary>
        public override void Launch()
        {
            // StartMainSignal has no injectionBinder line in this class; resolving it here relies
            // on its commandBinder mapping.
            injectionBinder.GetInstance<StartMainSignal>().Dispatch();

            neverUseThis = injectionBinder.GetInstance<RewardService>();
        }
    }
    /// <summary>
    /// Has no payload and is dispatched from Launch.
    /// </summary>
    public class StartMainSignal : Signal
    {
    }

    public class PersistDataSignal : Signal { }

    /// <summary>
    /// Carries a PlayerRewards value to PlayerRewardsCommand.
    /// </summary>
    public class PlayerRewardsSignal : Signal<PlayerRewards> { }

    public class SpinnerOptionSignal : Signal<int> { }

    public class UpdateSpellDeckSignal : Signal<Spell> { }
}

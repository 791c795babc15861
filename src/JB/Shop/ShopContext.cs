/*
 * Sets up the shop scene. It binds the shop's signals as singletons, binds the store service and
 * purchase-result signals, attaches commands to purchase signals, and pairs each shop view with
 * its mediator. Launch dispatches StartShopSignal, which runs four load commands. Each load
 * command hands its injected collection to a matching Set...Signal for listeners to build their
 * lists from. The remaining declarations are the shop's signal types and commands.
 */
using strange.extensions.context.impl;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using WelraVia.JB.Registration;
using Welravia.InAppPurchases;
using Welravia.InAppPurchases.Model;
using Welravia.InAppPurchases.Signals;
using Welravia.InAppPurchases.Commands;
using WelraVia.JB.Collection;
using WelraVia.JB.HUD;
using WelraVia.JB.ShowHintPopup;
using Welravia.JB.Shop;

namespace WelraVia.JB.Shop
{
    public class ShopContext : SignalContext
    {
        public ShopContext(ContextView contextView)
            : base(contextView) {
                
        }

        protected override void mapBindings()
        {
            // Also binds any classes in the WelraVia.JB.Shop namespace that carry binding
            // attributes, in addition to the explicit bindings below.
            implicitBinder.ScanForAnnotatedClasses (new[] {"WelraVia.JB.Shop"});

            // Bound as singletons so every mediator and command injecting one of these signals
            // shares one instance, and a dispatch reaches every listener.
            injectionBinder.Bind<SetCardCollectionSignal>().ToSingleton ();
            injectionBinder.Bind<SetCoinCollectionSignal>().ToSingleton ();
            injectionBinder.Bind<SetPotionCollectionSignal>().ToSingleton ();
            injectionBinder.Bind<SetSpellCollectionSignal>().ToSingleton ();
            injectionBinder.Bind<SetCharacterForUnlockSignal>().ToSingleton ();
            injectionBinder.Bind<SetPotionForPurchaseSignal>().ToSingleton ();
            injectionBinder.Bind<SetCoinPackForPurchaseSignal>().ToSingleton ();
            injectionBinder.Bind<SetSpellForPurchaseSignal>().ToSingleton ();
            injectionBinder.Bind<ShopTutorialStep0CompletedSignal>().ToSingleton ();


            // The store service and the purchase-result signals are bound across contexts only
            // once. Only IShopService is checked, so if another context bound it first, all three
            // existing bindings are reused.
            if (injectionBinder.GetBinding<IShopService>() == null) {
                injectionBinder.Bind<IShopService>().To<GooglePlayShop>().ToSingleton().CrossContext();
                injectionBinder.Bind<PurchaseSuccessfulSignal>().ToSingleton().CrossContext();
                injectionBinder.Bind<PurchaseFailedSignal>().ToSingleton().CrossContext();

            }

            // Bound in this context only, unlike the cross-context purchase-result signals above.
            injectionBinder.Bind<PurchaseInAppItemSignal>().ToSingleton();

            // The MainMenu binds the HUD signal across contexts; the Shop scene has no MainMenu.
            if (injectionBinder.GetBinding<UpdateHUDSignal>() == null) {
                injectionBinder.Bind<UpdateHUDSignal>().ToSingleton();
            }

            // Pooled commands are reused between dispatches instead of being created anew each
            // time.
            commandBinder.Bind<PurchaseInAppItemSignal>()
                .To<PurchaseInAppItemCommand>()
            .Pooled();



            // Both result commands match the purchased or failed item against the injected item
            // packs by SKU.
            commandBinder.Bind<PurchaseSuccessfulSignal>()
                .To<PurchaseSuccessfulCommand>()
                .Pooled();

            commandBinder.Bind<PurchaseFailedSignal>()
                .To<PurchaseFailedCommand>()
                .Pooled();

            // Every StartShopSignal dispatch runs all four load commands, one for each shop
            // section: character cards, coin packs, potions and spells.
            commandBinder.Bind<StartShopSignal>()
                .To<LoadCharacterCardsCommand> ()
                .To<LoadCoinPacksCommand> ()
                .To<LoadPotionsCommand> ()
                .To<LoadSpellCardsCommand> ();

            // Each instance of these view types gets its own mediator when it registers with this
            // context.
            mediationBinder.Bind<ShopView> ().To<ShopMediator> ();
            mediationBinder.Bind<CharacterCardCollection> ().To<CharacterCardCollectionMediator> ();
            mediationBinder.Bind<CoinPackCollectionView> ().To<CoinPackCollectionMediator> ();
            mediationBinder.Bind<PotionCollectionView> ().To<PotionCollectionMediator> ();
            mediationBinder.Bind<SpellCollectionView> ().To<SpellCollectionMediator> ();
            mediationBinder.Bind<ShopHUDView> ().To<ShopHUDMediator> ();
            mediationBinder.Bind<UnlockPopupView>().To<UnlockPopupMediator>();
            mediationBinder.Bind<CharacterCardView>().To<CharacterCardMediator>();
            mediationBinder.Bind<PurchaseSpellsConfirmationPopupView>().To<PurchaseSpellsConfirmationPopupMediator>();

        }

        /// <summary>
        /// Called after mapBindings. Signals keep no earlier dispatch, so a listener added after
        /// this one never receives the loaded collections.
        /// </summary>
        public override void Launch(){

            injectionBinder.GetInstance<StartShopSignal> ().Dispatch ();

        }

    }

    /// <summary>
    /// No payload; it only triggers the load commands bound in mapBindings.
    /// </summary>
    public class StartShopSignal : Signal
    {

    }

    public class SetCardCollectionSignal : Signal<ICharacterCollection>
    {

    }

    public class SetCoinCollectionSignal : Signal<IItem>
    {

    }

    public class SetPotionCollectionSignal : Signal<IPotions>
    {

    }

    public class SetSpellCollectionSignal : Signal<ISpellCollection>
    {

    }

    public class SetCharacterForUnlockSignal : Signal<CharacterCardView> 
    {

    }

    public class SetPotionForPurchaseSignal : Signal<PotionView>
    {

    }

    public class SetCoinPackForPurchaseSignal : Signal<CoinPackView>
    {

    }

    public class SetSpellForPurchaseSignal : Signal<SpellView>
    {

    }

    public class ShopTutorialStep0CompletedSignal : Signal
    {

    }

    public class ShopIntializeSignal : Signal
    {

    }

    public class SendCharacterCardViewSignal : Signal<CharacterCardView>
    {

    }

    public class UpdateShopSignal : Signal<CharacterCardView>
    {

    }

    // Shop Commands

    public class InitShopCommand : Command
    {
        [Inject]
        public IShopService shop { get; set; }

        /// <summary>
        /// Initializes the injected store service, which this context binds to GooglePlayShop
        /// unless another context bound IShopService first.
        /// </summary>
        public override void Execute() {
            shop.Initialize ();
            Debug.Log ("I am shop init"); 
        }
    }

    #region LoadData

    /// <summary>
    /// Passes the injected character collection on unchanged. The coin pack, potion and spell
    /// commands below follow the same pattern.
    /// </summary>
    public class LoadCharacterCardsCommand : Command
    {
        [Inject]
        public ICharacterCollection CharacterCollection { get; set; } 
        [Inject]
        public SetCardCollectionSignal SetCardCollectionSignal { get; set; }
        public override void Execute()
        {
            SetCardCollectionSignal.Dispatch(CharacterCollection);
        }
    }

    public class LoadCoinPacksCommand : Command
    {
        GameObject CoinPackPrefab;

        [Inject]
        public IItem CoinPackCollection { get; set; } 
        [Inject]
        public SetCoinCollectionSignal SetCoinCollectionSignal { get; set; }
        public override void Execute()
        {
            LoadCoinPack();
        }

        public void LoadCoinPack()
        {
            SetCoinCollectionSignal.Dispatch(CoinPackCollection);
        }
    }

    public class LoadPotionsCommand : Command
    {
        GameObject CoinPackPrefab;

        [Inject]
        public IPotions PotionCollection { get; set; } 
        [Inject]
        public SetPotionCollectionSignal SetPotionCollectionSignal { get; set; }

        public override void Execute()
        {
            SetPotionCollectionSignal.Dispatch(PotionCollection);
        }
    }

    public class LoadSpellCardsCommand : Command
    {
        GameObject CoinPackPrefab;

        [Inject]
        public ISpellCollection SpellCollection { get; set; } 
        [Inject]
        public SetSpellCollectionSignal SetSpellCollectionSignal { get; set; }

        public override void Execute()
        {
            SetSpellCollectionSignal.Dispatch(SpellCollection);
        }
    }

    #endregion

    #region Rewards

    /// <summary>
    /// Credits offer-wall coins: logs the amount, marks the player as an ad user and adds the
    /// coins. The int Coins is injected, so an int value must be available to the injector when the
    /// command runs.
    /// </summary>
    class OfferWallRewardEarnSuccessCommand : Command
    {
        [Inject]
        public int Coins { get; set; }
        [Inject]
        public IPlayer Player { get; set; }
        [Inject]
        public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        public override void Execute()
        {
            // The event value is the same coin count that is added to the player below.
            SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("AdActivity", "Coins earned through Offer wall", "AdUser", Coins));
            Player.IsAdUser = true;
            Player.AddCoins(Coins);
        }
    }

    #endregion
}

/*
 * Wires the collection screen. Each card view, info popup and collection view is paired with its
 * mediator. The three info signals are bound as singletons, so every class injecting one of them
 * shares the same instance.
 */
using WelraVia.JB.MainMenu;
using strange.extensions.context.impl;
using Welravia.InAppPurchases.Model;
using UnityEngine;

namespace WelraVia.JB.Collection
{
    public class CollectionContext : SignalContext
    {
        public CollectionContext(ContextView contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {
            mediationBinder.Bind<CollectionPotion>().To<CollectionPotionMediator>();
            mediationBinder.Bind<PotionCollectionView>().To<PotionCollectionMediator>();
            injectionBinder.Bind<SetCharacterForInfoSignal>().ToSingleton();
            injectionBinder.Bind<SetSpellForInfoSignal>().ToSingleton();
            injectionBinder.Bind<SetPotionForInfoSignal>().ToSingleton();
            mediationBinder.Bind<CharacterInfoPopupView>().To<CharacterInfoPopupMediator>();
            mediationBinder.Bind<SpellInfoPopupView>().To<SpellInfoPopupMediator>();
            mediationBinder.Bind<PotionInfoPopupView>().To<PotionInfoPopupMediator>();
            mediationBinder.Bind<SpellCollectionView>().To<SpellCollectionMediator>();
            mediationBinder.Bind<CharacterCollectionView>().To<CharacterCollectionMediator>();
            mediationBinder.Bind<CollectionView>().To<CollectionMediator>();
        }



        /// <summary>
        /// Left empty, so launching this context does nothing beyond the bindings.
        /// </summary>
        public override void Launch()
        {
        }

    }
}

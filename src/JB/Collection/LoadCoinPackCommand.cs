/*
 * Loads the coin pack collection and binds it as the cross-context IItem. It then builds
 * InAppItems, mapping each pack's SKU to its shop item type, and binds that as well.
 */
using strange.extensions.command.impl;
using System;
using Welravia.InAppPurchases.Model;

namespace WelraVia.JB.Collection
{
    public class LoadCoinPackCommand : Command
    {
        [Inject]
        public IItemCollectionService CoinPackCollectionService { get; set; }

        public override void Execute()
        {
            Retain();
            CoinPackCollectionService.CoinPackLoadedSignal.AddOnce(BindCoinPack);
            CoinPackCollectionService.LoadCoinPackCollection();
        }

        public void BindCoinPack(IItem coinPackCollection)
        {
            injectionBinder.Unbind<IItem>();
            injectionBinder.Bind<IItem>().ToValue(coinPackCollection).ToSingleton().CrossContext();
            InAppItems inAppItems = new InAppItems();
            foreach (ItemPack item in coinPackCollection.Values)
            {
                // A pack whose Add throws is skipped and the loop moves on, so one failing entry
                // doesn't stop the rest from being added.
                try
                {
                    inAppItems.Add(item.SKU, item.ShopItemType);
                }
                catch (Exception)
                {

                }
            }
            injectionBinder.Unbind<InAppItems>();
            injectionBinder.Bind<InAppItems>().ToValue(inAppItems).ToSingleton().CrossContext();
            // Released only after both bindings are in place.
            Release();
        }
    }
}

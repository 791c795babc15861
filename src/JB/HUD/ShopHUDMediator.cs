/*
 * Keeps the shop HUD coin label in step with the player's coin total. On registration it has the
 * view draw the current total once, then listens to the player's coin-added and coin-consumed
 * signals. Each handler rereads the stored total and writes it to the label, and OnRemove drops
 * the same two listeners.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using WelraVia.JB.Shop;
using System.Collections.Generic;


namespace WelraVia.JB.HUD
{
    /// <summary>
    /// The Mediates attribute lets a context that scans for annotated classes pair this mediator
    /// with ShopHUDView.
    /// </summary>
    [Mediates(typeof(ShopHUDView))]
    public class ShopHUDMediator :Mediator
    {
        [Inject] public ShopHUDView HUDView {get;set;}
        [Inject] public ShopConfiguration ShopConfiguration { get; set; }
        [Inject] public IPlayer Player {get;set;}
        [Inject] public IRoutineRunner RoutineRunner { get; set;}

        /// <summary>
        /// Initialize runs before the listeners are added, so the label shows the current total
        /// even if no coin signal ever fires.
        /// </summary>
        public override void OnRegister()
        {
            HUDView.Initialize();
            Player.AddedToPlayerCoinsSignal.AddListener(UpdateHUDAddCoins);
            Player.ConsumedPlayerCoinsSignal.AddListener(UpdateHUDReduceCoins);
        }

        /// <summary>
        /// Removes exactly the two listeners added in OnRegister; without this the player's signals
        /// would keep calling this mediator after its view is gone.
        /// </summary>
        public override void OnRemove()
        {
            Player.AddedToPlayerCoinsSignal.RemoveListener(UpdateHUDAddCoins);
            Player.ConsumedPlayerCoinsSignal.RemoveListener(UpdateHUDReduceCoins);            
        }

        private void OnClick(HUDButtonType clickType)
        {
            switch (clickType)
            {
                case HUDButtonType.AddCoin:
                    {
                        ShopConfiguration.ShopTypeButton = ShopType.Coins;
                        Application.LoadLevel("Shop");
                        break;
                    }
                case HUDButtonType.AddGem:
                    {
                        Application.LoadLevel("Shop");
                        break;
                    }
            }
        }



        private System.Collections.IEnumerator ReduceCoins(int previousCount, int countToReduce)
        {
            yield return new WaitForSeconds(0.007f);
            if (countToReduce <= 0)
            {
                yield break;
            }
            else
            {
                previousCount--;
                HUDView.Coin.text = previousCount.ToString();
                yield return ReduceCoins(previousCount, --countToReduce); 
            }
        }

        /// <summary>
        /// The label gets Player.Consumables["Coin"] as it stands when the signal fires, not a
        /// value worked out from count.
        /// </summary>
        private void UpdateHUDReduceCoins(int count)
        {
            int currentCount = Player.Consumables["Coin"];
            int previousCount = currentCount + count;
            int countToReduce = count;
            HUDView.Coin.text = currentCount.ToString();
        }

        /// <summary>
        /// Like the reduce handler, this shows the stored total read at signal time; the count
        /// argument does not change what is displayed.
        /// </summary>
        private void UpdateHUDAddCoins(int count)
        {
            int currentCount = Player.Consumables["Coin"];
            int previousCount = currentCount - count;
            for (int i = 0; i < count; i++)
                previousCount++;
            HUDView.Coin.text = currentCount.ToString();

        }

        private System.Collections.IEnumerator IncreaseCoins(int previousCount, int countToIncrease)
        {
            yield return new WaitForSeconds(0.007f);
            if (countToIncrease <= 0)
            {
                yield break;
            }
            else
            {
                previousCount++;
                HUDView.Coin.text = previousCount.ToString();
                yield return IncreaseCoins(previousCount, --countToIncrease);
            }
        }
    }
}

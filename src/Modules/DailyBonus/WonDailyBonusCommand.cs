using strange.extensions.command.impl;
using Welravia.Modules.DailyBonus.Service;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Shop;

namespace Welravia.Modules.DailyBonus
{
    public class WonDailyBonusCommand : Command
    {
        [Inject]
        public SpinnerOption Option { get; set; }

        [Inject]
        public IBaasDailyBonusService DailyBonusService { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { get; set; }

        [Inject]
        public WonDailyBonusPopupSignal WonDailyBonusPopupSignal { get; set; }

        /// <summary>
        /// A card joins the active collection unless it is already there; any other slice adds its
        /// value to the consumable of the same name.
        /// </summary>
        public override void Execute()
        {
            if (Option.itemType == ItemType.Card)
            {
                // A card slice's itemValue is the name passed to the character collection.
                Character card = DailyBonusService.GetSpinCardDetails(Option.itemValue);
                // Keyed by the card's Name, so winning a card already held leaves the collection
                // unchanged.
                if (!ActiveCharacterCollection.ContainsKey(card.Name))
                {
                    ActiveCharacterCollection.Add(card.Name, card);
                }
            }
            else
            {
                // The consumable key is the ItemType name, such as Coin, and itemValue must parse
                // as an int.
                AddToPlayerConsumablesSignal.Dispatch(Option.itemType.ToString(), int.Parse(Option.itemValue));
            }
            // The popup is sent for duplicate cards and consumables alike.
            WonDailyBonusPopupSignal.Dispatch(Option.itemValue, Option.itemType);
        }
    }
}

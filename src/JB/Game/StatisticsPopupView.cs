/*
 * Confirmation popup holding the statistics card template and its two containers; Initialize hides
 * it so it stays invisible until shown.
 */
using WelraVia.JB.Shop;
using WelraVia.Modules.Common.Popup;
using UnityEngine;

namespace WelraVia.JB.Game
{
    public class StatisticsPopupView : ConfirmationPopup
    {
        /// <summary>
        /// Template cloned for both the player's and the opponent's cards.
        /// </summary>
        public CharacterCardView PlayerCharacter;
        public CharacterCardView OpponentCharacter;
        public GameObject LevelUpPopup;
        public GameObject CharacterUnlockPopup;
        public GameObject BgMusic;

        public RectTransform PlayerCharacterContainerTransform;
        public RectTransform OpponentCharacterContainerTransform;

        public void Initialize()
        {
            base.Initialize();
            Hide();
        }
    }
}

/*
 * Relays a clicked character card from the shop to the unlock popup, and rebuilds the card pool
 * when asked. A card click arrives on the view-relay signal. OnUnlockClick passes the card on
 * through SetCharacterForUnlockSignal, points the card's DisableItem at the card itself and opens
 * the unlock popup. Both the collection signal and the shop-update signal lead to
 * SetPoolCollection, together with the active-character collection. OnRemove detaches the same
 * three listeners that OnRegister attaches.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop
{
    public class CharacterCardCollectionMediator : Mediator
    {
        [Inject]
        public CharacterCardCollection CharacterCardCollection { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public ICharacterCollection characterCollection { get; set; }

        [Inject]
        public SetCardCollectionSignal SetCardCollectionSignal { get; set; }

        [Inject]
        public SetCharacterForUnlockSignal SetCharacterForUnlockSignal{ get; set; }

        [Inject]
        public SendCharacterCardViewSignal sendCharacterCardViewSignal{ get; set; }

        [Inject]
        public TutorialData TutorialData { get; set; }

        [Inject]
        public UpdateShopSignal UpdateShopSignal { get; set; }

         [Inject]
        public UpdateHUDSignal UpdateHUDSignal { get; set; }


        public override void OnRegister()
        {
            // Runs before any listener below is attached, so no handler can run on the collection
            // before it is initialized.
            CharacterCardCollection.Initialize();
            SetCardCollectionSignal.AddListener(SetCardCollection);
            sendCharacterCardViewSignal.AddListener(OnCardView);
            UpdateShopSignal.AddListener(OnUpdateShop);
        }

        private void OnCardView(CharacterCardView characterCardView)
        {
            OnUnlockClick(characterCardView);

        }

        public override void OnRemove()
        {
            SetCardCollectionSignal.RemoveListener(SetCardCollection);
            sendCharacterCardViewSignal.RemoveListener(OnCardView);
            UpdateShopSignal.RemoveListener(OnUpdateShop);
        }

        /// <summary>
        /// The card argument is not used; the pool is rebuilt from the injected character
        /// collection, not from the unlocked card.
        /// </summary>
        private void OnUpdateShop(CharacterCardView characterCardView)
        {
            CharacterCardCollection.SetPoolCollection(characterCollection,ActiveCharacterCollection);
        }

        /// <summary>
        /// The parameter shadows the injected characterCollection property, so the pool is built
        /// from the collection carried by the signal.
        /// </summary>
        private void SetCardCollection(ICharacterCollection characterCollection)
        {
            CharacterCardCollection.SetPoolCollection(characterCollection,ActiveCharacterCollection);
        }

        private void OnUnlockClick(CharacterCardView characterCardView)
        {
            // UnlockPopupMediator.SetCharacter listens on this signal type and fills the popup
            // from this card before the popup is shown below.
            SetCharacterForUnlockSignal.Dispatch(characterCardView);
            // DisableItem becomes the card's own GameObject, so a later DeactivateThisCard on this
            // card destroys the whole card.
            characterCardView.DisableItem = characterCardView.gameObject;
            CharacterCardCollection.UnlockPopup.SetActive(true);
            UpdateHUDSignal.Dispatch();
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
        }

        private void NotEnoughCoinsPopup()
        {
            Debug.Log("Not enough coins");
        }
    }
}

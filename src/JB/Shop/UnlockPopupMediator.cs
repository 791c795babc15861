/*
 * Runs the character unlock popup. SetCharacter receives the clicked shop card, fills the popup
 * and remembers both the card and its Character. Confirming calls UnlockCharacter, which compares
 * the player's coins with the base cost. On success it destroys the shop card, charges the coins,
 * adds the character to the active collection, records the purchase, bumps an unlock counter kept
 * in PlayerPrefs, refreshes the HUD and asks the shop to rebuild its pool. With too few coins, it
 * hides this popup and shows the not-enough-coins popup.
 */
using WelraVia.JB.Collection;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace WelraVia.JB.Shop
{
    public class UnlockPopupMediator : Mediator
    {
        /// <summary>
        /// The card from the last SetCharacter; it is handed to UpdateShopSignal after a successful
        /// unlock, then cleared.
        /// </summary>
        private CharacterCardView card;

        [Inject]
        public UnlockPopupView UnlockPopupView { get; set; }

        [Inject]
        public SetCharacterForUnlockSignal SetCharacterForUnlockSignal { get; set; }

        [Inject]
        public IPlayer Player {get;set;}

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection{get;set;}

        [Inject]
        public TutorialData TutorialData {get;set;}

        [Inject]
        public ShopTutorialStep0CompletedSignal ShopTutorialStep0CompletedSignal {get;set;}

        [Inject]
        public Welravia.Modules.DataSync.SendShopPurchaseDetailsSignal SendShopPurchaseDetailsSignal{get;set;}

        [Inject]
        public UpdateHUDSignal UpdateHUDSignal{get;set;}

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollections {get;set;}

        [Inject]
        public UpdateShopSignal UpdateShopSignal {get;set;}

        public override void OnRemove()
        {
            SetCharacterForUnlockSignal.RemoveListener(SetCharacter);
            UnlockPopupView.UnlockClickedSignal.RemoveListener(UnlockCharacter);
            UnlockPopupView.CloseClickedSignal.RemoveListener(OnCloseClick);
        }

        public override void OnRegister()
        {
            UnlockPopupView.Initialize();
            UnlockPopupView.UnlockClickedSignal.AddListener(UnlockCharacter);
            UnlockPopupView.CloseClickedSignal.AddListener(OnCloseClick);
            SetCharacterForUnlockSignal.AddListener(SetCharacter);
        }

        private void OnCloseClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/CloseClick"));
            UnlockPopupView.gameObject.SetActive(false);
        }
        private void UnlockCharacter(Character character)
        {
            // Example: with coins exactly equal to BaseCost, 300 and 300, the >= test passes; 299
            // coins take the not-enough path.
            if(Player.Consumables["Coin"] >= character.BaseCost)
            {
                // DisableItem was set to this card's own GameObject when the card was clicked, so
                // the card itself is destroyed.
                UnlockPopupView.CharacterCardView.DeactivateThisCard();
                Player.ConsumeCoins(character.BaseCost);
                ActiveCharacterCollection.Add(character.Name, character);
                UnlockPopupView.gameObject.SetActive(false);
                SendShopPurchaseDetailsSignal.Dispatch(new Welravia.Modules.DataSync.Model.ShopPurchaseDetails("Card",character.Name,character.BaseCost));
                // The counter lives in PlayerPrefs, so it persists across sessions and counts
                // every unlock made on the device.
                int count = PlayerPrefs.GetInt("CharacterUnlockCount",0);
                count ++;
                PlayerPrefs.SetInt("CharacterUnlockCount",count);
                // The extra analytics event fires on the fifth unlock and on every unlock after
                // it, not just once.
                if(count >= 5)
                {
                    Dictionary<string, string> props = new Dictionary<string, string>();
                    props.Add("TimeOfEvent",System.DateTime.Now.ToString());
                    // PlayerId is filled with the device's unique identifier.
                    props.Add("PlayerId",SystemInfo.deviceUniqueIdentifier);
                    props.Add("Level",character.Level.ToString());
                    props.Add("NoOfCoins",character.BaseCost.ToString());
                    props.Add("characterID",character.Name);
                    Debug.Log(count.ToString());
                    semusi.appICE.tagEvent("CharacterUnlockCount",props);

                }
                UpdateHUDSignal.Dispatch();
                // CharacterCardCollectionMediator.OnUpdateShop listens on this signal type and
                // rebuilds the card pool; it ignores the card passed.
                UpdateShopSignal.Dispatch(card);
                card = null;
                Instantiate(Resources.Load("AudioPrefabs/AchievementClaim"));
            }
            else
            {
                NotEnoughCoinsPopup();
            }
        }

        private void NotEnoughCoinsPopup()
        {
            // The mediator sits on its view's GameObject, so this hides the unlock popup itself.
            gameObject.SetActive(false);
            UnlockPopupView.NotEnoughCoinsPopup.SetActive(true);
        }

        private void SetCharacter(CharacterCardView characterCardView)
        {
            Character character = characterCardView.Character;
            UnlockPopupView.Character = character;
            // Kept so UnlockCharacter can call DeactivateThisCard on the exact card that was
            // clicked.
            UnlockPopupView.CharacterCardView = characterCardView;
            UnlockPopupView.CharacterName.text = character.Name;
            UnlockPopupView.CharacterDetails.text = character.LongDescription;
            // The popup uses the "Card" atlas while the shop card used "Shop", both keyed by
            // character name.
            UnlockPopupView.CharacterImage.sprite = Atlas.AtlasManager.GetInstance().GetSprite("Card", character.Name);
            UnlockPopupView.Cost.text = character.BaseCost.ToString();
            card = characterCardView;
        }

        private IEnumerator delay()
        {
            yield return new WaitForSeconds(2f);
        }
    }
}

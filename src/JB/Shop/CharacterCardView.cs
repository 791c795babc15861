/*
 * Displays one purchasable character in the shop and raises a click signal carrying itself when
 * its unlock button is pressed. Set copies the name, description, four stats and base cost into
 * text fields, and looks up the portrait by character name in the "Shop" atlas.
 * UnlockPopupMediator later reads the stored Character, and DeactivateThisCard destroys whatever
 * DisableItem points to.
 */
using UnityEngine;
using UnityEngine.UI;
using WelraVia.Atlas;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Shop
{
    public class CharacterCardView : View
    {
        public Text Name;

        public Text AttackValue;

        public Text HealthValue;

        public Text DefenseValue;

        public Text ManaValue;

        public Text Cost;

        public Text ShortDescription;

        public GameObject DisableItem;

        public Image CharacterImage;

        public Button UnlockButton;

        Text Unlock;
        internal Character Character { get; set; }
        
        internal Signal<CharacterCardView> ClickedSignal { get; set; }

        /// <summary>
        /// Creates a fresh ClickedSignal, so listeners added to an earlier signal stop receiving
        /// clicks; it then fills the card.
        /// </summary>
        public void Initialize(Character character)
        {
            ClickedSignal = new Signal<CharacterCardView>();
            Set(character);
        }

        public void InitSignal()
        {
            ClickedSignal = new Signal<CharacterCardView>();
        }

        /// <summary>
        /// The argument must be a Character; any other type throws InvalidCastException at the
        /// cast.
        /// </summary>
        public void Init(object character)
        {
            Set((Character)character);
        }

        public void OnUnlockClick()
        {
            ClickedSignal.Dispatch(this);
        }
        

        private void Set(Character character)
        {
            Character = character;
            Name.text = character.Name;
            ShortDescription.text = character.ShortDescription;
            CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Shop",character.Name);
            AttackValue.text = string.Format("{0}", character.Attack);
            HealthValue.text = string.Format("{0}", character.Health);
            DefenseValue.text = string.Format("{0}", character.Defense);
            ManaValue.text = character.RequiredMana().ToString();
            Cost.text = string.Format("{0}", character.BaseCost);
        }

        /// <summary>
        /// Destroys rather than hides, unlike the coin and potion cards; a null DisableItem throws
        /// here.
        /// </summary>
        internal void DeactivateThisCard()
        {
            Destroy(DisableItem.gameObject);
        }
    }
}

/*
 * Shows one character card in the deck screen and reports its clicks. Initialize creates the three
 * signals and then fills the labels, image and health slider from a Character. The mediator
 * subscribes to those signals after Initialize returns. Update then redraws the stats every frame
 * from the same Character object, so changes made elsewhere, such as through IncreaseHealthBy,
 * appear on the next frame. Deck membership is stored twice: as the XOText string, which the
 * InDeck property reads, and as the inDeck bool, which the mediator's OnDeckItemClick sets and
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.Atlas;
using WelraVia.JB;
using Newtonsoft.Json;

namespace WelraVia.JB.Deck
{
    public class ActiveCharacterView : View
    {
        public Image CharacterImage;
        public Text Name;
        public Text AttackValue;
        public Text HealthValue;
        public Text DefenceValue;
        public Text ManaValue;
        public Text deckSizeText;
        public Button XOButton;
        public Slider HealthSlider;
        public Image HealthSliderFill;

        public Button UpgradeButton;
        public Button HealButton;

        /// <summary>
        /// Json.NET skips this flag when serializing. It is the membership flag that
        /// ActiveCollectionMediator.OnDeckItemClick, AutoAvailable and ResetDeck use. It is
        /// separate from the XOText-based InDeck property.
        /// </summary>
        [JsonIgnore]
        public bool inDeck = false;

        internal Character Character { get; private set; }
        internal Signal<Character> UpgradeClickedSignal { get; set; }
        internal Signal<ActiveCharacterView> ClickedSignal { get; private set; }
        internal Signal<Character> HealClickedSignal { get; set; }

        public string XOText { get; set; }

        /// <summary>
        /// True only while XOText holds exactly "In Deck", so it follows SetXOText and not the
        /// inDeck field.
        /// </summary>
        public bool InDeck
        {
            get
            {
                return this.XOText == "In Deck";
            }
        }

        /// <summary>
        /// The signals must exist before the mediator adds listeners, which it does right after
        /// this call. ManaValue is filled after Set because Set is what assigns Character.
        /// </summary>
        internal void Initialize(Character character)
        {
            this.ClickedSignal = new Signal<ActiveCharacterView>();
            this.HealClickedSignal = new Signal<Character>();
            this.UpgradeClickedSignal = new Signal<Character>();

            this.Set(character);
            this.ManaValue.text = this.Character.RequiredMana().ToString();
        }

        public void OnXOClick()
        {
            this.ClickedSignal.Dispatch(this);
        }

        /// <summary>
        /// Toggles between "X" and "In Deck"; any other current value becomes "In Deck" only if it
        /// was "X", otherwise "X". Returns true when the card is now in the deck.
        /// </summary>
        internal bool SetXOText()
        {
            this.XOText = this.XOText == "X" ? "In Deck" : "X";

            return this.XOText == "In Deck";
        }

        /// <summary>
        /// The increase is not clamped to Health, and the card shows the new value on the next
        /// Update.
        /// </summary>
        public void IncreaseHealthBy(int HealthUnits)
        {
            this.Character.CurrentHealth += HealthUnits;
        }

        /// <summary>
        /// A new click-sound object is created from the Resources prefab on each click. It is not
        /// destroyed here.
        /// </summary>
        public void OnUpgradeClick()
        {
            this.UpgradeClickedSignal.Dispatch(this.Character);
            
            GameObject audioSource = (GameObject)Resources.Load("AudioPrefabs/ButtonClick");
                Instantiate (audioSource);
        }

        public void OnHealClick()
        {
            this.HealClickedSignal.Dispatch(this.Character);
        }

        /// <summary>
        /// The fill is red while the character is hurt and white once CurrentHealth reaches Health,
        /// which also disables the heal button. Nothing here turns the button back on.
        /// </summary>
        public void Update()
        {
            if (this.Character != null)
            {
                this.AttackValue.text = this.Character.Attack.ToString();
                this.DefenceValue.text = this.Character.Defense.ToString();
                this.HealthValue.text = string.Format("{0}", this.Character.CurrentHealth);

                this.HealthSliderFill.color = Color.red;

                if (this.Character.CurrentHealth >= this.Character.Health)
                {
                    this.HealButton.interactable = false;
                    this.HealthSliderFill.color = Color.white;
                }

                this.HealthSlider.value = this.Character.CurrentHealth;
            }
        }

        /// <summary>
        /// The slider's maxValue is set only here, so a later change to Health is not reflected in
        /// the bar's range.
        /// </summary>
        private void Set(Character character)
        {
            this.Character = character;

            // The portrait is looked up by character name in the "Shop" atlas.
            var image = AtlasManager.GetInstance().GetSprite("Shop", character.Name);
            this.CharacterImage.sprite = image;

            this.Name.text = character.ShortDescription;
            this.AttackValue.text = string.Format("{0}", character.Attack);
            if (this.deckSizeText != null)
			{
				// A card with Health of 250 or more shows a deck cost of 2 and any other card
				// shows 1. The mediator uses the same threshold when it takes one or two slots.
				if ( character.Health >= 250)
				{
					this.deckSizeText.text = "2";
				}
				else
				{
					this.deckSizeText.text = "1";
				}
			}
            this.HealthValue.text = string.Format("{0}", character.CurrentHealth);
            this.DefenceValue.text = string.Format("{0}", character.Defense);
            // Every card starts out of the deck as far as InDeck is concerned.
            this.XOText = "X";

            this.HealthSlider.maxValue = character.Health;
            this.HealthSlider.value = character.CurrentHealth;
        }
    }
}

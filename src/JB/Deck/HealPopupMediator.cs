using WelraVia.Atlas;
using strange.extensions.mediation.impl;
using UnityEngine;
using Welravia.Analytics;


namespace WelraVia.JB.Deck {
  /// <summary>
  /// Mediator applies logic to the view - specifically relating to the 'content' of the view
  /// rather than its status
  /// </summary>
  ///        
      /*
        HealPopupMediator observes HealPopupView and make connections for all the signals and make signals listening into the view.
    */
  [Mediates(typeof(HealPopupView))]
  public class HealPopupMediator : Mediator {

    [Inject]
    public ShowHealPopupSignal ShowHealPopupSignal { get; set; }

    [Inject]
    public HealPopupView HealPopupView { get; set; }

    [Inject]
    public IPotions PotionCollection { get; set; }

    [Inject]
    public IPlayer Player { get; set; }

    [Inject]
    public ShowGoToShopPopupSignal ShowGoToShopPopupSignal { get; set; }

    [Inject]
    public TutorialStep0CompletedSignal TutorialStep0CompletedSignal { get; set; }

    [Inject]
    public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }

    
    /// <summary>
    /// Called when the view is registered.
    ///   Initialize the view and add listeners for closing, healing and showing the heal popup for a character.
    /// </summary>
    public override void OnRegister() {
      HealPopupView.Initialize();
      HealPopupView.CloseClickedSignal.AddListener(this.OnCloseClick);
      HealPopupView.HealClickedSignal.AddListener(this.OnHealClick);
      ShowHealPopupSignal.AddListener(this.SetCharacter);
    }
    /// <summary>
    /// Called when the view is removed
    /// Removing the event listeners, the shared show-heal-popup one included
    /// </summary>
    public override void OnRemove() {
      HealPopupView.CloseClickedSignal.RemoveListener(this.OnCloseClick);
      HealPopupView.HealClickedSignal.RemoveListener(OnHealClick);
      ShowHealPopupSignal.RemoveListener(this.SetCharacter);
    }
    /// <summary>
    /// Setting the character details on heal popup
    /// </summary>
    /// <param name="character">Detail of a character</param>
    private void SetCharacter(Character character) {

      HealPopupView.Character = character;

      // The creature's appetite is used as the consumable key, so the potion type is named by the
      // appetite string.
      var potion = this.Player.Consumables[character.Appetite];
      HealPopupView.ActualPotionCount.text = potion.ToString ();
      HealPopupView.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Card", character.Name);
      HealPopupView.CharacterHealthSlider.minValue = 0;
      // The slider runs from 0 to full health, so the FixedUpdate value shows current health on
      // that scale.
      HealPopupView.CharacterHealthSlider.maxValue = character.Health;

      var treat = character.Appetite;
      // The potion sprite is loaded by the appetite name, so each appetite needs a matching sprite
      // under that path.
      HealPopupView.PotionImage.sprite = Resources.Load<Sprite> ("JB/PotionPackSprites/" + treat);

    }
    /// <summary>
    /// Potions a full heal of the character costs
    /// </summary>
    /// <param name="character">character data</param>
    /// <param name="appetite">appetite of the players</param>
    /// <returns></returns>
    private int GetRequiredPotionCount(Character character, string appetite)
    {
        var potion = PotionCollection[appetite];

        // A potion with no heal capacity counts as healing one point, rather than dividing by zero.
        return (character.Health - character.CurrentHealth)/ System.Math.Max(1, potion.HealCapacity);
    }
    /// <summary>
    /// Updating the potion for a player
    /// </summary>
    public void UpdatePotions()
    {
        var potion = this.Player.Consumables[HealPopupView.Character.Appetite];
        HealPopupView.ActualPotionCount.text = potion.ToString ();
    }

    

    /// <summary>
    /// Fixed-step update of the health slider and the required potion text
    /// </summary>
    public void FixedUpdate() {
      HealPopupView.CharacterHealthSlider.value = HealPopupView.Character.CurrentHealth;
      // A result of 0 reads as a free heal, which includes missing health smaller than one
      // potion's capacity.
      HealPopupView.RequiredPotionCount.text =
        (GetRequiredPotionCount(HealPopupView.Character, HealPopupView.Character.Appetite) > 0) ?
        "Heal with " + GetRequiredPotionCount(HealPopupView.Character, HealPopupView.Character.Appetite).ToString() + " " + HealPopupView.Character.Appetite
          + "(s)"
        : "Heal for free";
    }

	/// <summary>
    /// Onhealclick method is called when the player chooses to heal the creature.
    /// Heals it fully if the player has enough potions, otherwise shows the go to shop popup.
    /// </summary>
    private void OnHealClick() {
      // Dispatched on every heal click, even when no heal happens, and it drives deck tutorial
      // step 1.
      TutorialStep0CompletedSignal.Dispatch ();

      var character = HealPopupView.Character;
      int potionRequired = GetRequiredPotionCount(character, character.Appetite);
      
      // At full health the click does nothing and the popup stays open.
      if (character.CurrentHealth < character.Health) {
        if (this.Player.Consumables[character.Appetite] >= potionRequired) {
          // Health is set to full before potions are removed, so a free heal restores the
          // remainder at zero cost.
          character.CurrentHealth = character.Health;
          RemoveFromPlayerConsumablesSignal.Dispatch(character.Appetite, potionRequired);
          UpdatePotions();
        } else {
          ShowGoToShopPopupSignal.Dispatch();
        }

        // The popup closes whether or not the heal happened.
        this.OnCloseClick();
      }
    }

    private void OnCloseClick() {
      HealPopupView.gameObject.SetActive(false);
    }
  }
}

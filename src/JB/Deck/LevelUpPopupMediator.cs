using System.Linq;
using WelraVia.Atlas;
using WelraVia.Gamesparks;
using WelraVia.JB.Persistence;
using strange.extensions.mediation.impl;
using UnityEngine;



namespace WelraVia.JB.Deck {
  /// <summary>
  /// Mediator applies logic to the view - specifically relating to the 'content' of the view
  /// rather than its status
  /// </summary>
  ///
      /*
        Consist of  functions that displays about the LevelUpPopup, where the mediator talks about getting the card data setting it
        on the view, all state features level - attack, defence, health, also the actions to be taken for particular buttons have been handled here.

        The class is the main logic to connect with the view and also the controller in working with the view and the model.

    */
  public class LevelUpPopupMediator : Mediator {
    /// <summary>
    /// Six variables to access various attributes on health, attack, defence, skill points and also the cost for the level upgrades.
    /// </summary>
    private int HealthIncrement;
    private int AttackIncrement;
    private int DefenceIncrement;
    private int SkillPointDecrement;
    private int EqualSkillPoints;
    /// <summary>
    /// The coin price of one skill point, set from the race type when a character is shown.
    /// </summary>
    private int SkillPointCost { get; set; }


    [Inject]
    public IPersistenceService PersistenceService { get; set; }

    [Inject]
    public SetCharacterforLevelupSignal SetCharacterforLevelupSignal { get; set; }

    [Inject]
    public LevelUpPopupView LevelUpPopupView { get; set; }

    [Inject]
    public ILevelUpConfig LevelUpConfig { get; set; }

    [Inject]
    public IPlayer Player { get; set; }

    [Inject]
    public ShowGoToShopPopupSignal ShowGoToShopPopupSignal { get; set; }

    [Inject]
    public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }

    /// <summary>
    /// Called when the view is registered
    /// </summary>
    public override void OnRegister() {
        //Resetting the variables, so that everytime the popup is opened or closed the attributes are reset and each 
        //variable starts from 0.
      AttackIncrement = 0;
      DefenceIncrement = 0;
      HealthIncrement = 0;
      SkillPointDecrement = 0;

        
        //Initializing the view and adding signal listeners for every play, attack, deffence, health, auto update, reset and other features.
      LevelUpPopupView.Initialize();
      LevelUpPopupView.HealthIncreaseSignal.AddListener (this.IncreaseHealth);
      LevelUpPopupView.AttackIncreaseSignal.AddListener (this.IncreaseAttack);
      LevelUpPopupView.DefenceIncreaseSignal.AddListener (this.IncreaseDefence);
      LevelUpPopupView.AutoUpdateSignal.AddListener (this.AutoUpdateValues);
      LevelUpPopupView.DoneClickSignal.AddListener (this.UpdateAttributes);
      LevelUpPopupView.ResetClickedSignal.AddListener (this.Reset);
      LevelUpPopupView.UpgradeClickedSignal.AddListener (this.OnUpgradeClick);
      LevelUpPopupView.AutoUpgradeSignal.AddListener (this.OnAutoUpgradeClick);
      LevelUpPopupView.BackClickedSignal.AddListener (this.OnBackClick);
      LevelUpPopupView.CloseClickedSignal.AddListener (this.OnCloseClick);
      LevelUpPopupView.AddSkillPointSignal.AddListener (this.OnAddSkillPointClick);


      SetCharacterforLevelupSignal.AddListener (this.SetCharacter);
      LevelUpPopupView.AttackValueIncrement.text = "+ 0";
      LevelUpPopupView.HealthValueIncrement.text = "+ 0";
    }

    /// <summary>
    /// Called when the view is removed
    /// </summary>
    public override void OnRemove() {
        
        //Removing the event listeners whenever closing the popup on all the features that are been added.
      LevelUpPopupView.HealthIncreaseSignal.RemoveListener (this.IncreaseHealth);
      LevelUpPopupView.AttackIncreaseSignal.RemoveListener (this.IncreaseAttack);
      LevelUpPopupView.DefenceIncreaseSignal.RemoveListener (this.IncreaseDefence);
      LevelUpPopupView.AutoUpdateSignal.RemoveListener (this.AutoUpdateValues);
      LevelUpPopupView.AutoUpgradeSignal.RemoveListener (this.OnAutoUpgradeClick);
      LevelUpPopupView.BackClickedSignal.RemoveListener (this.OnBackClick);
      LevelUpPopupView.DoneClickSignal.RemoveListener (this.UpdateAttributes);


      SetCharacterforLevelupSignal.RemoveListener (this.SetCharacter);
    }
    /// <summary>
    /// Setting character details on popupview for upgrades
    /// </summary>
    /// <param name="character">Details of a character</param>
    private void SetCharacter(Character character) {
        //Featching character image from the atlas manager and updating the image view.
      LevelUpPopupView.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Card", character.Name);
      
      LevelUpPopupView.Character = character;

      LevelUpPopupView.SkillPointValuePopUp.text = string.Format("{0}", character.SkillPoints);
      LevelUpPopupView.LevelValue.text = string.Format("Level: {0}", character.Level);
      LevelUpPopupView.CurrentHealth.text = string.Format("{0}", character.Health);
      LevelUpPopupView.CurrentAttack.text = string.Format("{0}", character.Attack);

      //Based on the type of the creature showing the cost associated with purchases.
      SkillPointCost =
        (LevelUpPopupView.Character.RaceType == RaceType.Legendary) ? 100 :
        (LevelUpPopupView.Character.RaceType == RaceType.Rare) ? 50 :
        20;
      LevelUpPopupView.SkillPointCost.text = SkillPointCost.ToString ();
    
    }

    //Increase in the defence of a card both by updating the value and knowing the skillpoints that have been utilized for the purpose
    private void IncreaseDefence(Character character) {
        // If the skill points used so far are lower than the card skill points
      if (SkillPointDecrement < character.SkillPoints) {
        DefenceIncrement += LevelUpConfig.GetLevelUpData (character.Name).Defense;
        SkillPointDecrement += 1;
        LevelUpPopupView.RefreshAttributes (HealthIncrement, AttackIncrement, DefenceIncrement, SkillPointDecrement);
        UpdateHUD ();
      }
    }
    //Increase in the Attack of a card both by updating the value and knowing the skillpoints that have been utilized for the purpose
    private void IncreaseAttack(Character character) {
        // If the skill points used so far are lower than the card skill points
      if (SkillPointDecrement < character.SkillPoints) {
        AttackIncrement += LevelUpConfig.GetLevelUpData (character.Name).Attack;
        SkillPointDecrement += 1;
        LevelUpPopupView.RefreshAttributes (HealthIncrement, AttackIncrement, DefenceIncrement, SkillPointDecrement);
        UpdateHUD ();
      }
    }
    //Increase in the Health of a card both by updating the value and knowing the skillpoints that have been utilized for the purpose
    private void IncreaseHealth(Character character) {
      if (SkillPointDecrement < character.SkillPoints) {
        HealthIncrement += LevelUpConfig.GetLevelUpData (character.Name).Health;
        SkillPointDecrement += 1;
        LevelUpPopupView.RefreshAttributes (HealthIncrement, AttackIncrement, DefenceIncrement, SkillPointDecrement);
        UpdateHUD ();
      }
    }
    //When the player autoupdates, all skill points are split between attack and health, with the odd point going to attack.
    private void AutoUpdateValues(Character character) {
      int attack = LevelUpConfig.GetLevelUpData (character.Name).Attack;
      int health = LevelUpConfig.GetLevelUpData (character.Name).Health;
      // Splits the points not yet spent in this popup, so a call after manual spends never takes
      // more points than the character has.
      EqualSkillPoints = character.SkillPoints - SkillPointDecrement;

      if (SkillPointDecrement < character.SkillPoints) {
        if (EqualSkillPoints % 2 == 0) {
          SkillPointDecrement += EqualSkillPoints;
          EqualSkillPoints = EqualSkillPoints / 2;
          AttackIncrement += EqualSkillPoints * attack;
          HealthIncrement += EqualSkillPoints * health;
        } else {
          SkillPointDecrement += EqualSkillPoints;
          EqualSkillPoints = EqualSkillPoints / 2;
          AttackIncrement += (EqualSkillPoints + 1) * attack;
          HealthIncrement += EqualSkillPoints * health;
        }
        LevelUpPopupView.RefreshAttributes (HealthIncrement, AttackIncrement, DefenceIncrement, SkillPointDecrement);
        UpdateHUD ();
      }
    }
    //updating the view every frame, to get the iterative values when the player tries to do any updations
    private void Update() {
      LevelUpPopupView.SkillPointValueMain.text = LevelUpPopupView.Character.SkillPoints.ToString ();
      // Shows the points left after pending spends: 7 points with 3 pending displays 4.
      LevelUpPopupView.SkillPointValuePopUp.text = (LevelUpPopupView.Character.SkillPoints - SkillPointDecrement).ToString ();
      LevelUpPopupView.SkillPointDecrement.text = SkillPointDecrement.ToString ();
      LevelUpPopupView.AttackValueIncrement.text = "+" + AttackIncrement.ToString ();
      LevelUpPopupView.HealthValueIncrement.text = "+" + HealthIncrement.ToString ();
      LevelUpPopupView.LevelValue.text = LevelUpPopupView.Character.Level.ToString ();
    }

    //on clicking on done button the character's new values in attributes are updated and the setting back to the default is made.
    private void UpdateAttributes(Character character) {

      character.Health += HealthIncrement;
      character.Attack += AttackIncrement;
      character.Defense += DefenceIncrement;
      character.SkillPoints -= SkillPointDecrement;
      character.Level += SkillPointDecrement;
      // Reset clears the pending values before persisting, so the committed stats are not applied
      // twice.
      Reset ();
      PersistenceService.Persist ();
    }

    //Buys one skill point for coins while level and skill points together stay within 100.
    //Invokes the signal on the removal of the coins

    private void OnAddSkillPointClick() {
      var cost = SkillPointCost;
      // The cap uses current skill points, so a buy is allowed at a total of 100 and the total can
      // reach 101.
      if ((Player.Consumables["Coin"] >= cost) && (LevelUpPopupView.Character.Level + LevelUpPopupView.Character.SkillPoints <= 100)) {
        RemoveFromPlayerConsumablesSignal.Dispatch("Coin", cost);

        // Coins are removed through the signal, while the point is added directly to the
        // character.
        LevelUpPopupView.Character.SkillPoints++;
      } 
      
    }

    //close button action
    private void OnCloseClick() {
      LevelUpPopupView.gameObject.SetActive (false);
    }

    //action to be taken on having green light on the upgrades
    private void OnUpgradeClick() {
      Reset ();
      LevelUpPopupView.Animator.SetTrigger ("MoveLeft");
    }
    //back button to change to the popup view
    private void OnBackClick() {
      LevelUpPopupView.Animator.SetTrigger ("MoveRight");
    }

    private void OnAutoUpgradeClick(Character character) {
      // Pending choices are cleared first, so an auto upgrade never adds to a manual spend.
      Reset ();
      AutoUpdateValues (character);
      LevelUpPopupView.Animator.SetTrigger ("MoveLeft");
    }

    private void Reset() {
      HealthIncrement = 0;
      AttackIncrement = 0;
      DefenceIncrement = 0;
      SkillPointDecrement = 0;
      LevelUpPopupView.RefreshAttributes (HealthIncrement, AttackIncrement, DefenceIncrement, SkillPointDecrement);
    }

    private void UpdateHUD() {
    }

    private void OnAccountDetailsResponse(AccountDetailsResponseDataObject response) {
      if (!response.HasErrors) {
        Debug.Log ("Account Details Found...");
        int gold = (int)response.Gold;

        Player.Consumables["Coin"] = gold;
      } else {
        Debug.Log ("Error Retrieving Account Details...");
      }
    }
  }
}

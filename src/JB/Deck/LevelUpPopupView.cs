/*
 * Holds the level-up popup's UI references and turns each button press into a signal for the
 * mediator. Most of these signals carry the Character in the Character field, and each press then
 * plays a sound prefab. Initialize must run before any listener is added or any button handler
 * fires. RefreshAttributes shows the pending gains and the points left to spend.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;


namespace WelraVia.JB.Deck {
  /// <summary>
  /// View used to level up a character
  /// </summary>
  /// 
  //Signal placement for character level ups, handling the level, skillpoints, attack, defence and health.
  public class LevelUpPopupView : View {

    public Text LevelValue;
    public Text SkillPointValuePopUp;
    public Text SkillPointValueMain;
    public Text SkillPointDecrement;
    public Text SkillPointCost;
    public Button HealthIncreaseButton;
    public Button AttackIncreaseButton;
    public Button AutoUpdateButton;
    public Button AutoUpgradebutton;
    public Text CurrentHealth;
    public Text CurrentAttack;

    public Text HealthValueIncrement;
    public Text AttackValueIncrement;
    public Animator Animator;

    /// <summary>
    /// LevelUpPopupMediator.SetCharacter assigns this. Every Signal&lt;Character&gt; dispatch and
    /// RefreshAttributes read it, so it has to be set before those run.
    /// </summary>
    public Character Character;

    public Image CharacterImage;

    internal Signal<Character> HealthIncreaseSignal { get; set; }
    internal Signal<Character> AttackIncreaseSignal { get; set; }
    internal Signal<Character> DefenceIncreaseSignal { get; set; }
    internal Signal<Character> AutoUpdateSignal { get; set; }
    internal Signal<Character> AutoUpgradeSignal { get; set; }
    internal Signal<Character> DoneClickSignal { get; set; }
    internal Signal ResetClickedSignal { get; set; }
    internal Signal UpgradeClickedSignal { get; set; }
    internal Signal CloseClickedSignal { get; set; }
    internal Signal AddSkillPointSignal { get; set; }
    internal Signal BackClickedSignal { get; set; }

    /// <summary>
    /// Every call replaces all eleven signals with new instances, which drops any listener added to
    /// the old ones.
    /// </summary>
    public void Initialize() {

      HealthIncreaseSignal = new Signal<Character>();
      AttackIncreaseSignal = new Signal<Character>();
      DefenceIncreaseSignal = new Signal<Character>();
      AutoUpdateSignal = new Signal<Character>();
      AutoUpgradeSignal = new Signal<Character>();
      BackClickedSignal = new Signal();
      DoneClickSignal = new Signal<Character>();
      ResetClickedSignal = new Signal();
      UpgradeClickedSignal = new Signal();
      CloseClickedSignal = new Signal();
      AddSkillPointSignal = new Signal();

    }
    /// <summary>
    /// Health and attack show as "+n", and the spent count shows as is. The remaining count is
    /// Character.SkillPoints minus skillPoint: 5 points with 2 spent shows "2" spent and "3" left.
    /// </summary>
    public void RefreshAttributes(int health, int attack, int defence, int skillPoint) {
      HealthValueIncrement.text = string.Format ("+{0}", health);
      AttackValueIncrement.text = string.Format ("+{0}", attack);
      SkillPointDecrement.text = skillPoint.ToString ();
      SkillPointValuePopUp.text = string.Format ("{0}", (this.Character.SkillPoints - skillPoint));
    }

    /// <summary>
    /// Turns off only the attack and health buttons.
    /// </summary>
    public void DisableUIButtons() {
      AttackIncreaseButton.interactable = false;
      HealthIncreaseButton.interactable = false;
    }
    //Signals for incrementing health
    public void OnHealthIncreaseClick() {
      // The dispatch comes before the sound, so the mediator's handler runs first.
      this.HealthIncreaseSignal.Dispatch(this.Character);
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }

    //signal for incrementing attack in a character
    public void OnAttackIncreaseClick() {
      this.AttackIncreaseSignal.Dispatch(this.Character);
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }
    //Signal raised when the autoupdate has been clicked.
    public void OnAutoUpdateClick() {
      this.AutoUpdateSignal.Dispatch(this.Character);
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }
    //Signal to denote incrementing the deffence of a character
    public void OnDefenceIncreaseClick() {
      this.DefenceIncreaseSignal.Dispatch(this.Character);
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }
    //Signal for on done click
    public void OnDoneClick() {
      // The Character is dispatched before the popup is hidden, so the mediator applies the
      // pending increments while the view is still active.
      this.DoneClickSignal.Dispatch(this.Character);
      gameObject.SetActive (false);
      // Done plays the AchievementClaim sound instead of ButtonClick.
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/AchievementClaim"));
    }

    //signal for closing
    public void OnCloseClick() {
      this.CloseClickedSignal.Dispatch();
      // Close plays its own CloseClick sound.
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/CloseClick"));
    }
    //signal for upgrade the level.
    public void OnUpgradeClick() {
      this.UpgradeClickedSignal.Dispatch();
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }

    public void OnAutoUpgradeClick() {
      this.AutoUpgradeSignal.Dispatch(this.Character);
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }

    /// <summary>
    /// Carries no character; the mediator reads LevelUpPopupView.Character itself.
    /// </summary>
    public void OnAddSkillPointClik() {
      this.AddSkillPointSignal.Dispatch();
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }

    /// <summary>
    /// The mediator answers this by clearing its pending increments and refreshing the view.
    /// </summary>
    public void OnResetClick() {
      this.ResetClickedSignal.Dispatch();
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }
    //Signaling back button click
    public void OnBackClick() {
      this.BackClickedSignal.Dispatch();
      UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
    }
  }
}

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Welravia.Analytics;

namespace WelraVia.JB.Deck {
  /// <summary>
  /// View used to heal a character with potions
  /// </summary>
  public class HealPopupView : View {

    public Image CharacterImage;
    public Slider CharacterHealthSlider;
    public Image PotionImage;
    public Text ActualPotionCount;
    public Text RequiredPotionCount;
    public Button HealInstantlyButton;

    /// <summary>
    /// Set by the mediator when the popup opens; FixedUpdate reads it, so the popup needs a
    /// character before it is active.
    /// </summary>
    public Character Character;

    internal Signal HealClickedSignal { get; set; }
    internal Signal CloseClickedSignal { get; set; }
    /// <summary>
    /// Initialize Singal objects
    /// </summary>
    public void Initialize() {
      HealClickedSignal = new Signal();
      CloseClickedSignal = new Signal();
    }

	/// <summary>
    /// On HealInstantly button click, HealClickedSignal is dispatched.
    /// </summary>
    public void OnHealInstantlyClick() {
      HealClickedSignal.Dispatch();
        
    }
    /// <summary>
    /// On close button click, dispatch the signal
    /// </summary>
    public void OnCloseClick() {
      CloseClickedSignal.Dispatch();
    
    }
  }
}

using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Deck {
  /// <summary>
  /// View for building up the Deck in gameplay
  /// </summary>
  public class DeckSpellView : View {

    public Text Name;
    public Image SpellImage;
    public RectTransform RectTransform;

    public ActiveSpellView ActiveSpellView { get;set; }

    /// <summary>
    /// Initialize the SpellView
    /// Setting up parent grid layout group where all deck cards should be shown. Same will be the case for spells.
    /// Binding data for deckspell
    /// </summary>
    internal void Initialize(){
      this.transform.SetParent (RectTransform, false);
      Name.text = ActiveSpellView.Name.text;
      SpellImage.sprite = ActiveSpellView.SpellImage.sprite;
    }
    /// <summary>
    /// On OnXO click Popup disable or destroy
    /// </summary>
    public void OnXOClick(){
      // The active spell is told first, then this entry is destroyed, so listeners still see the
      // spell before the entry goes.
      ActiveSpellView.ClickedSignal.Dispatch (ActiveSpellView);
      Object.Destroy (gameObject);
    }

  }
}

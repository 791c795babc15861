/*
 * Holds the level-up popup's stat labels, increment buttons and "+N" labels. It turns each button
 * press into a LevelUpPopupClickType dispatched on ClickSignal, which the mediator listens to. The
 * mediator also uses it to enable or disable the increment buttons and to fill in the increment
 * labels.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace WelraVia.JB.LevelUp
{
    public class LevelUpPopupView : PopupView
    {
        public Text SkillValue;
        public Text AttackValue;
        public Text DefenseValue;
        public Text HealthValue;
        public Button IncrementAttackButton;
        public Button IncrementDefenseButton;
        public Button IncrementHealthButton;
        public Text IncrementAttackText;
        public Text IncrementDefenseText;
        public Text IncrementHealthText;

        /// <summary>
        /// This is null until Initialize runs, and every click method below dispatches on it.
        /// </summary>
        internal Signal<LevelUpPopupClickType> ClickSignal { get; private set; }

        internal void Initialize()
        {
            base.Initialize();
            ClickSignal = new Signal<LevelUpPopupClickType>();
        }

        public void OnAttackIncrementClick()
        {
            ClickSignal.Dispatch(LevelUpPopupClickType.IncrementAttack);
        }

        public void OnDefenseIncrementClick()
        {
            ClickSignal.Dispatch(LevelUpPopupClickType.IncrementDefense);
        }

        public void OnHealthIncrementClick()
        {
            ClickSignal.Dispatch(LevelUpPopupClickType.IncrementHealth);
        }

        public void OnResetClick()
        {
            ClickSignal.Dispatch(LevelUpPopupClickType.Reset);
        }

        public void OnDoneClick()
        {
            ClickSignal.Dispatch(LevelUpPopupClickType.Done);
        }

        /// <summary>
        /// Only the three increment buttons are affected, so Reset and Done stay usable when no
        /// points are left.
        /// </summary>
        internal void SetButtonsInteractable(bool value)
        {
            IncrementAttackButton.interactable = value;
            IncrementDefenseButton.interactable = value;
            IncrementHealthButton.interactable = value;
        }

        /// <summary>
        /// Each increment gets a leading plus sign; an attack increment of 3 shows as "+3".
        /// </summary>
        internal void SetIncrementTexts(ILevelUpData levelUpData)
        {
            IncrementAttackText.text = string.Format("+{0}", levelUpData.Attack);
            IncrementDefenseText.text = string.Format("+{0}", levelUpData.Defense);
            IncrementHealthText.text = string.Format("+{0}", levelUpData.Health);
        }
    }
}

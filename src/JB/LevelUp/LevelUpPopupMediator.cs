/*
 * Runs the level-up popup: when ShowLevelUpPopupSignal fires, it loads the character's per-stat
 * increments from ILevelUpConfig, blocks input and shows the popup. After that it turns the view's
 * clicks into skill-point spending. Each increment click adds the configured amount to a pending
 * bonus and spends one point, and Reset clears the bonuses and restores the points. Done applies
 * the bonuses and remaining points to the character and deck view, then hides the popup and lifts
 * the input blocker. The pending bonuses and point count live only in this mediator between
 * showing and Done.
 */
using Welravia.Analytics;
using WelraVia.JB.Deck;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.LevelUp
{
    [Mediates(typeof(LevelUpPopupView))]
    public class LevelUpPopupMediator : Mediator
    {
        [Inject]
        public LevelUpPopupView LevelUpPopupView { get; set; }
        [Inject]
        public ShowLevelUpPopupSignal ShowLevelUpPopupSignal { get; set; }
        [Inject]
        public ShowInputBlockerPopupSignal ShowInputBlockerPopupSignal { get; set; }
        [Inject]
        public HideInputBlockerPopupSignal HideInputBlockerPopupSignal { get; set; }
        [Inject]
        public ILevelUpConfig LevelUpConfig { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        private DeckCharacterView DeckCharacterView { get; set; }
        private Character Character { get; set; }

        private int IncrementAttackValue { get; set; }
        private int IncrementDefenseValue { get; set; }
        private int IncrementHealthValue { get; set; }

        private int skillPoints;
        /// <summary>
        /// The setter keeps the two-digit label in step with the count and disables the increment
        /// buttons once the count reaches zero or below. It never re-enables them; Reset does that.
        /// </summary>
        private int SkillPoints
        {
            get { return skillPoints; }
            set
            {
                skillPoints = value;
                LevelUpPopupView.SkillValue.text = SkillPoints.ToString("D2");

                if(skillPoints <= 0)
                {
                    LevelUpPopupView.SetButtonsInteractable(false);
                }
            }
        }

        /// <summary>
        /// These hold pending bonuses summed from increment clicks, not click counts. For example,
        /// two attack clicks with an increment of 3 leave Attack at 6. Reset sets them to zero and
        /// Done applies them.
        /// </summary>
        private int Attack;
        private int Defense;
        private int Health;

        public override void OnRegister()
        {
            // Initialize must run before AddListener, because it is what creates ClickSignal.
            LevelUpPopupView.Initialize();
            LevelUpPopupView.ClickSignal.AddListener(OnClick);
            ShowLevelUpPopupSignal.AddListener(ShowLevelUpPopup);
        }

        public override void OnRemove()
        {
            // Detaching both listeners stops a removed mediator from reacting to later show
            // signals or clicks.
            LevelUpPopupView.ClickSignal.RemoveListener(OnClick);
            ShowLevelUpPopupSignal.RemoveListener(ShowLevelUpPopup);
        }

        private void OnClick(LevelUpPopupClickType type)
        {
            switch(type)
            {
                case LevelUpPopupClickType.IncrementAttack:
                    Increment(ref Attack, Character.Attack, IncrementAttackValue, LevelUpPopupView.AttackValue);
                    break;
                case LevelUpPopupClickType.IncrementDefense:
                    Increment(ref Defense, Character.Defense, IncrementDefenseValue, LevelUpPopupView.DefenseValue);
                    break;
                case LevelUpPopupClickType.IncrementHealth:
                    Increment(ref Health, Character.Health, IncrementHealthValue, LevelUpPopupView.HealthValue);
                    break;
                case LevelUpPopupClickType.Reset:
                    Reset();
                    break;
                case LevelUpPopupClickType.Done:
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Once no points are left, the click is ignored. Otherwise the increment is added and the
        /// label shows base plus bonus. For example, with base 5 and increment 2, one click gives
        /// value 2, label "07" and points going from 3 to 2.
        /// </summary>
        private void Increment(ref int value, int characterValue, int incrementValue, Text valueText)
        {
            if(SkillPoints > 0)
            {
                value += incrementValue;
                valueText.text = (characterValue + value).ToString("D2");
                SkillPoints--;
            }
        }

        private void Reset()
        {
            Reset(ref Attack, Character.Attack, LevelUpPopupView.AttackValue);
            Reset(ref Defense, Character.Defense, LevelUpPopupView.DefenseValue);
            Reset(ref Health, Character.Health, LevelUpPopupView.HealthValue);

            // Points are reloaded from DeckCharacterView, replacing the value the caller set just
            // before. The buttons are re-enabled here because the SkillPoints setter only ever
            // disables them.
            SkillPoints = DeckCharacterView.SkillPoints;
            if (SkillPoints > 0)
                LevelUpPopupView.SetButtonsInteractable(true);
        }

        /// <summary>
        /// Drops the pending bonus and shows the unmodified character stat.
        /// </summary>
        private void Reset(ref int value, int characterValue, Text valueText)
        {
            value = 0;
            valueText.text = characterValue.ToString("D2");
        }

        /// <summary>
        /// Applies the pending bonuses to the character, refreshes the deck view and stores the
        /// unspent points on the character and the view, then releases the input blocker opened
        /// when the popup was shown.
        /// </summary>
        private void Done()
        {
            Character.IncrementAttackDefenseHealthBy(Attack, Defense, Health);
            DeckCharacterView.UpdateValues(Character);

            DeckCharacterView.SkillPoints = Character.SkillPoints = SkillPoints;

            HideInputBlockerPopupSignal.Dispatch();
            LevelUpPopupView.Hide();
        }

        /// <summary>
        /// This overload takes its character from an ActiveCharacterView and leaves
        /// DeckCharacterView as it was, yet the Reset below and a later Done still read it.
        /// </summary>
        private void ShowLevelUpPopup(ActiveCharacterView activeCharacterView)
        {
            Character = activeCharacterView.Character;
            ConfigureIncrements(Character.Name);
            ShowInputBlockerPopupSignal.Dispatch();
            SkillPoints = Character.SkillPoints;
            // Reset runs after the points are set, so the bonuses start at zero and the labels
            // show base stats before the popup appears.
            Reset();
            LevelUpPopupView.Show();
        }

        private void ShowLevelUpPopup(DeckCharacterView deckCharacterView)
        {
            // The deck view is kept so that Reset can restore its points and Done can write stats
            // and points back to it.
            DeckCharacterView = deckCharacterView;
            Character = deckCharacterView.Character;
            ConfigureIncrements(Character.Name);
            ShowInputBlockerPopupSignal.Dispatch();
            SkillPoints = deckCharacterView.SkillPoints;
            Reset();
            LevelUpPopupView.Show();
        }

        /// <summary>
        /// Increments are looked up by character name and also passed to the view for its "+N"
        /// labels.
        /// </summary>
        private void ConfigureIncrements(string name)
        {
            var data = LevelUpConfig.GetLevelUpData(name);
            IncrementAttackValue = data.Attack;
            IncrementDefenseValue = data.Defense;
            IncrementHealthValue = data.Health;
            LevelUpPopupView.SetIncrementTexts(data);
        }
    }
}

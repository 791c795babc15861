/*
 * One card in the level-up deck, showing a character's name, attack, defense and health next to a
 * level-up button. Initialize creates the click signal, applies the skill-point count and fills
 * the labels. Pressing the button dispatches this view through ClickedSignal, which DeckMediator
 * forwards.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.LevelUp
{
    public class DeckCharacterView : View
    {
        public Text Name;
        public Text AttackValue;
        public Text DefenseValue;
        public Text HealthValue;
 		public Button LevelUpButton;

        int skillPoints;

        /// <summary>
        /// The setter only ever disables LevelUpButton, at zero or below; raising the value later
        /// leaves the button as it is.
        /// </summary>
        internal int SkillPoints
        {
            get { return skillPoints; }
            set { skillPoints = value;
                if (skillPoints <=0)
                {
                    LevelUpButton.interactable = false;
                }
            }
        }
        internal Character Character { get;private set; }

        internal Signal<DeckCharacterView> ClickedSignal { get; private set; }

        /// <summary>
        /// ClickedSignal is created here, so listeners can be added only after Initialize. Applying
        /// skill points first needs LevelUpButton assigned.
        /// </summary>
        internal void Initialize(Character character, int skillPoints)
        {
            ClickedSignal = new Signal<DeckCharacterView>();
            SkillPoints = skillPoints;
            Set(character);
        }

        public void OnLevelUpClick()
        {
            ClickedSignal.Dispatch (this);
        }

        private void Set(Character character)
        {
            Character = character;
            Name.text = character.Name;
            UpdateValues(character);
        }

        /// <summary>
        /// Rewrites only the three stat labels and leaves the name alone. For example, Attack 12
        /// shows as "Attack: 12".
        /// </summary>
        internal void UpdateValues(Character character)
        {
            AttackValue.text = string.Format("Attack: {0}", character.Attack);
            DefenseValue.text = string.Format("Defense: {0}", character.Defense);
            HealthValue.text = string.Format("Health: {0}", character.Health);
        }
    }
}

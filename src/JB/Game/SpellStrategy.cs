/*
 * Replaces the opponent's spells with a fixed pair chosen by difficulty. Level 4 gives SuperStrong
 * and CriticalHits, Expert gives Invincible and SuperStrong, Normal gives LastBlow and Invincible,
 * and Basic gives Heal and Damage. The literal 4 is tested before the enum levels. Any other level
 * leaves the list empty after the clear.
 */
using UnityEngine;

namespace WelraVia.JB.Game
{
    public class SpellStrategy : IStrategyNew
    {

        public SpellStrategy(int level)
        {
            difflevel = level;
        }

        public int difflevel { get; set; }

        public void Strategy(Collection.ISpellCollection SpellCollection, IOpponent Opponent)
        {
			Opponent.Spells.Clear ();

			if (difflevel == 4) {
				Opponent.Spells.Add (SpellCollection.GetSpell ("SuperStrong"));
				Opponent.Spells.Add (SpellCollection.GetSpell ("CriticalHits"));
			}

			else if (difflevel == (int)Enums.AIDifficulty.Expert) {
				Opponent.Spells.Add (SpellCollection.GetSpell ("Invincible"));
				Opponent.Spells.Add (SpellCollection.GetSpell ("SuperStrong"));
			}

			else if (difflevel == (int)Enums.AIDifficulty.Normal) {
				Opponent.Spells.Add (SpellCollection.GetSpell ("LastBlow"));
				Opponent.Spells.Add (SpellCollection.GetSpell ("Invincible"));
			}

			else if (difflevel == (int)Enums.AIDifficulty.Basic) {
				Opponent.Spells.Add (SpellCollection.GetSpell ("Heal"));
				Opponent.Spells.Add (SpellCollection.GetSpell ("Damage"));
			}
		}

		public void setLevel (int level) {
		}
	}
}

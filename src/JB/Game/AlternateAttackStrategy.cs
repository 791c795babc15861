/*
 * Target comparer that switches between preferring higher and lower CurrentAttack on every call,
 * starting with higher. Its state carries across calls, so the result depends on how many
 * comparisons came before.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class AlternateAttackStrategy: IValidStrategy {
		public AlternateAttackStrategy() {
			IsHigh = true;
		}

		private bool IsHigh { get; set; }

		public bool IsValid(CharacterView character, CharacterView resultCharacter){
			bool result = character.Character.CurrentAttack < resultCharacter.Character.CurrentAttack;

			if (IsHigh) {
				result = !result;
			}

			IsHigh = !IsHigh;

			return result;
		}
	}
}

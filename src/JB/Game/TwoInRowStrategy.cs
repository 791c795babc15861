/*
 * Compares by higher CurrentAttack but inverts the answer on the third call and then on every
 * second call. After each flip, Index resets to 1 and is incremented to 2, so the next 3 comes two
 * calls later. This state carries across GetCharacter calls.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class TwoInRowStrategy: IValidStrategy {
		public TwoInRowStrategy() {
			Index = 1;
		}

		private int Index { get; set; }

		public bool IsValid(CharacterView character, CharacterView resultCharacter) {
			bool result = character.Character.CurrentAttack > resultCharacter.Character.CurrentAttack;

			if (Index % 3 == 0) {
				Index = 1;
				result = !result;
			}

			Index++;

			return result;
		}
	}
}

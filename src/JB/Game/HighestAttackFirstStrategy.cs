/*
 * Comparer that is true only when the candidate's CurrentAttack is strictly higher, so ties keep
 * the earlier pick.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class HighestAttackFirstStrategy: IValidStrategy {
		public HighestAttackFirstStrategy(){
		}

		public bool IsValid(CharacterView character, CharacterView resultCharacter){
			return character.Character.CurrentAttack > resultCharacter.Character.CurrentAttack;
		}
	}
}

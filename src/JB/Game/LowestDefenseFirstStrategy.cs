/*
 * Comparer that is true only when the candidate's CurrentDefense is strictly lower, so ties keep
 * the earlier pick.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class LowestDefenseFirstStrategy: IValidStrategy {
	public LowestDefenseFirstStrategy(){
		}
		public bool IsValid(CharacterView character, CharacterView resultCharacter){
			return character.Character.CurrentDefense < resultCharacter.Character.CurrentDefense;
		}
	}
}

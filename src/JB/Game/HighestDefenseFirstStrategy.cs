/*
 * Comparer that is true only when the candidate's CurrentDefense is strictly higher, so ties keep
 * the earlier pick.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class HighestDefenseFirstStrategy: IValidStrategy {
	public HighestDefenseFirstStrategy(){
		}
		public bool IsValid(CharacterView character, CharacterView resultCharacter){
			return character.Character.CurrentDefense > resultCharacter.Character.CurrentDefense;
		}
	}
}

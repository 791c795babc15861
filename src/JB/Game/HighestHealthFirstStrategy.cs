/*
 * Comparer that is true only when the candidate's InGameHealth is strictly higher, so ties keep
 * the earlier pick.
 */
using UnityEngine;

namespace WelraVia.JB.Game {
	public class HighestHealthFirstStrategy: IValidStrategy {
	public HighestHealthFirstStrategy(){
		}
		public bool IsValid(CharacterView character, CharacterView resultCharacter){
			  return character.Character.InGameHealth > resultCharacter.Character.InGameHealth;
		}
	}
}

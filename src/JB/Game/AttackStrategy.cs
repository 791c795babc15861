/*
 * Attack pass for the AI, run as a coroutine. For each AI character in the drop zone whose
 * TurnCount is zero or less, it picks a player character with the base Strategy's comparer, then
 * pauses 2.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Game {
	public class AttackStrategy : Strategy, IAttackStrategy  {
		public AttackStrategy(IValidStrategy strategy) : base(strategy) {
            Random = new Random();
        }

        protected override CharacterPositionType Type => CharacterPositionType.DropZone;

        private Random Random { get; set; }

		public IEnumerator AttackPlayerCharacters(AIView view) {
			foreach (CharacterView character in view.AICharacters) {
				if(character.CharacterPositionType == Type && character.Character.TurnCount <= 0) {
					// GetCharacter filters by this class's Type as well, so only player characters
					// also in the drop zone are candidates. If there are none it returns null and
					// no pause happens.
					CharacterView playerCharacterView = GetCharacter (view.PlayerCharacters);

					if(playerCharacterView != null) {
						Character playerCharacter = playerCharacterView.Character;
						int randomIndex = UnityEngine.Random.Range (0, playerCharacter.SpecialTypes.Count);

                        yield return new WaitForSeconds (2.4f);
					}
				}
			}
		}
	}
}

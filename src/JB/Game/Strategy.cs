/*
 * Base class for choosing a character by position. A subclass names the CharacterPositionType it
 * works on. GetCharacter returns the character in that position that survives the comparisons of
 * the current IValidStrategy. The parameterless constructor defaults to
 * HighestAttackFirstStrategy, and SetValidStrategy can swap the comparer at any time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Game {
    public abstract class Strategy {
        public Strategy(IValidStrategy validStrategy) 
        {
			SetValidStrategy(validStrategy);
		}

		public Strategy()
		{
			ValidStrategy = new HighestAttackFirstStrategy ();
		}
		
		private IValidStrategy ValidStrategy { get; set; }

		protected abstract CharacterPositionType Type { get; }

		protected CharacterView GetCharacter(List<CharacterView> characters) {
			CharacterView result = null;

			foreach (CharacterView character in characters) {
				if(character.CharacterPositionType == Type) {
					// The first match becomes the result and is then compared with itself, which
					// the strict comparers reject. That self-comparison still advances stateful
					// comparers. Returns null when nothing is in the position.
					if (result == null) { result = character; }
					if (ValidStrategy.IsValid (character, result)) {
                        result = character;
                    }
				}
			}

			return result;
		}

		public void SetValidStrategy(IValidStrategy validStrategy){
			ValidStrategy = validStrategy;
		}
	}
}

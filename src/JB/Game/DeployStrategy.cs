/*
 * Chooses the index of the character the AI deploys next, by difficulty. Basic picks at random.
 * Normal picks the highest influenced health. Expert first looks for a character with health of
 * 250 or more and attack of 35 or more, and otherwise picks the highest health.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Game
{
	public class DeployStrategy : IStrategyNew {
		public DeployStrategy (int level) {
			difflevel = level;
		}

		private string prevDeployedUnit = string.Empty;

        public int difflevel { get; set; }

        public int deployCharacter (List<CharacterView> characters) {
			int index = 0;

			if (difflevel == (int)Enums.AIDifficulty.Basic) {
				// The integer Range excludes the upper bound, giving 0 to Count minus 1.
				index = UnityEngine.Random.Range (0, characters.Count);
			} else if (difflevel == (int)Enums.AIDifficulty.Normal) {
				for (int i = 0; i < characters.Count; i++) {
					// Strict greater-than keeps the earliest index on ties: healths 100, 300 and
					// 300 give index 1.
					if (characters [i].GetInfluencedHealth () > characters [index].GetInfluencedHealth ()) {
						index = i;
					}
				}
			} else if (difflevel == (int)Enums.AIDifficulty.Expert) {
				if (prevDeployedUnit == string.Empty) {
					for (int i = 0; i < characters.Count; i++) {
						// Returns the first index that meets both thresholds, for example health
						// 260 with attack 40, and skips the health scan.
						if (characters [i].GetInfluencedHealth () >= 250 && characters [i].GetInfluencedAttack () >= 35) {
							return i;
						}
					}

					for (int i = 0; i < characters.Count; i++) {
						if (characters [i].GetInfluencedHealth () > characters [index].GetInfluencedHealth ()) {
							index = i;
						}
					}
				} else if (prevDeployedUnit == "Carry" || prevDeployedUnit == "Hybrid") {
					for (int i = 0; i < characters.Count; i++) {
						if (characters [i].GetInfluencedHealth () > characters [index].GetInfluencedHealth ()) {
							index = i;
						}
					}
				} else if (prevDeployedUnit == "Tank") {
					for (int i = 0; i < characters.Count; i++) {
						if (characters [i].GetInfluencedHealth () > characters [index].GetInfluencedHealth ()) {
							index = i;
						}
					}
				}
			}

			// Also returns 0 for an empty list or for a level that matches no branch.
			return index;
		}

		public void setLevel (int level) {

		}
	}
}

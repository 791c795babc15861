/*
 * Raises AI character levels to offset the player's progress. It sums each player character's
 * level above 1 into a budget. It then passes over the AI characters again and again, spending one
 * point for each successful UpgradeLevel, until the budget falls to 1 or less or a whole pass
 * upgrades nothing.
 */
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Game {
	public class LevelBasedDeckUpgradeStrategy : IDeckUpgradeStrategy {
		public LevelBasedDeckUpgradeStrategy() {
		}

        public void UpgradeDeck(ILevelUpConfig levelUpConfig, AIView view)
        {
            int levels = 0;

            foreach (CharacterView characterView in view.PlayerCharacters)
            {
                levels += (characterView.Character.Level - 1);
            }

            // The budget is checked only between passes, so a pass can overspend. With a budget of
            // 2 and three AI characters that all upgrade, it ends at minus 1. A budget of 1 or 0
            // upgrades nothing.
            while (levels > 1)
            {
                bool anyupgraded = false;
                foreach (CharacterView characterView in view.AICharacters)
				{
                	Character character = characterView.Character;

                    if (character.UpgradeLevel(levelUpConfig))
                    {
                        levels--;
                        anyupgraded = true;
                    }
                }

                // Stops once every AI character refuses an upgrade, so the loop cannot spin
                // forever.
                if (!anyupgraded)
                {
                    break;
                }
            }
        }
	}
}

/*
 * Holds the level-up settings: a maximum level and per-character level-up data looked up by name,
 * which gives null for an unknown name. The point threshold for a level grows linearly with that
 * level.
 */
using System.Collections.Generic;



using Newtonsoft.Json;

namespace WelraVia.JB
{
	public class LevelUpConfig : ILevelUpConfig
	{
		public LevelUpConfig ()
		{
		}

		public int CharacterMaxLevel{get;set;}

		public IDictionary<string,LevelUpData> CharacterData{get;set;}

		public ILevelUpData GetLevelUpData (string characterName)
		{
			LevelUpData levelUpData = null;
			CharacterData.TryGetValue (characterName, out levelUpData);
			return levelUpData;
		}

        public int GetThresholdForLevel (int level)
        {
			// The threshold is 25 points per level; for example, level 4 needs 100 points.
			return GetAPThreshold (25, level);
        }

		private int GetAPThreshold (int initialValue, int level)
		{
			return initialValue * level;
		}
	}
}

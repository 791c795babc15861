/*
 * Holds attack, defense and health amounts for a level up; Character.UpgradeLevel reads only
 * Health.
 */
using UnityEngine;

namespace WelraVia.JB
{
	public class LevelUpData : ILevelUpData
	{
		public LevelUpData ()
		{
		}

		public int Attack{ get; set;	}

		public int Defense{ get; set; }

		public int Health{ get; set; }
	}
}

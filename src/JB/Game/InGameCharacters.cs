/*
 * Static rosters of character views by side, lane and state, plus each side's hero. Because they
 * are static, all code shares them and they keep their contents until something clears them.
 */
using System.Collections.Generic;
namespace WelraVia.JB.Game
{
	public class InGameCharacters
	{

		public static List<CharacterView> PlayerCharacters = new List<CharacterView>();
		public static List<CharacterView> OpponentCharacters = new List<CharacterView>();
		public static List<CharacterView> AliveCharacters = new List<CharacterView>();

		public static List<CharacterView> LaneOneCharacters = new List<CharacterView>();
		public static List<CharacterView> LaneTwoCharacters = new List<CharacterView>();


		public static CharacterView PlayerHero = null;
		public static CharacterView OpponentHero = null;

		public static List<CharacterView> AliveRangedCharacters = new List<CharacterView>();
	}
}

/*
 * Holds the player's and opponent's character counts as two public integers.
 */
namespace WelraVia.JB.Game
{
	public class CharacterNumber
	{
		public int PlayerCharacterCount;
		public int OpponentCharacterCount;

		public CharacterNumber ()
		{
		}
	}
}

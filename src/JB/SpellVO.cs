/*
 * Pairs a spell with a flag saying whether it belongs to the player's side.
 */
namespace WelraVia.JB
{
	public class SpellVO
	{

		public Spell BaseSpell;

		public bool IsPlayer;

		public SpellVO(Spell baseSpell , bool isPlayer)
		{
			this.BaseSpell = baseSpell;
			this.IsPlayer = isPlayer;
		}
	}
}

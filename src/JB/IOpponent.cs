using System.Collections.Generic;

namespace WelraVia.JB
{
	/// <summary>
	/// The name lists have only getters; Characters and Spells can be replaced.
	/// </summary>
	public interface IOpponent
	{
		List<Character> Characters { get; set; }
		List<Spell> Spells { get; set; }
		List<string> CharacterNames { get; }
		List<string> SpellNames { get; }
		int DifficultyLevel { get; }

		void UpdateTo(IOpponent opponent);
	}
}

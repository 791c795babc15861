using System.Collections;

namespace WelraVia.JB.Game
{
	public interface IAttackStrategy
	{
		IEnumerator AttackPlayerCharacters(AIView view);
	}

	public interface IDeckUpgradeStrategy
	{
		void UpgradeDeck(ILevelUpConfig levelUpConfig, AIView view);
	}

	public interface IEntryPointsStrategy
	{
		void PlaceCharactersAtEntryPoints(AIView view);
	}

	public interface IStrategy
	{
		int difflevel { get; set; }
		void setLevel(int level);
	}

	/// <summary>
	/// This repeats IStrategy member for member, yet the two are separate types, so implementing
	/// one does not satisfy the other.
	/// </summary>
	public interface IStrategyNew
	{
		int difflevel { get; set; }
		void setLevel(int level);
	}

	public interface IValidStrategy
	{
		bool IsValid(CharacterView character, CharacterView resultCharacter);
	}
}

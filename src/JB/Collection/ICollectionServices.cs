using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public interface ICharacterCollectionsService
	{
		Signal<ICharacterCollection> CharacterCollectionLoadedSignal { get; }
		Signal<IActiveCharacterCollection> ActiveCharacterCollectionLoadedSignal { get; }
		Signal<IActiveSpellCollection> ActiveSpellCollectionLoadedSignal { get; }
		Signal<ISpellCollection> SpellCollectionLoadedSignal { get; }

		/// <summary>
		/// Each Load method is void, so its collection comes back only through the matching signal
		/// above.
		/// </summary>
		void LoadCharacterCollection(string path);
		void LoadActiveSpellCollection(string path);
		void LoadSpellCollection(string path);
		void LoadActiveCharacterCollection(string path);
		List<string> GetAllAvailableHeroCards(ICharacterCollection characterCollection);
	}

	public interface IItemCollectionService
	{
		/// <summary>
		/// These signals have setters, unlike the ones above, so the signal instance can be
		/// replaced from outside.
		/// </summary>
		Signal<IItem> CoinPackLoadedSignal { get; set; }
		void LoadCoinPackCollection();
	}

	public interface IPotionCollectionService
	{
		Signal<IPotions> PotionPackLoadedSignal { get; set; }
		void LoadPotionsCollection();
	}
}

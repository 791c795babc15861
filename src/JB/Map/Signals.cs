/*
 * Declares the map's signal types and their payloads.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using WelraVia.JB.Episodes;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Map
{
	/// <summary>
	/// Carries an area name. AreaMediator and StartMapCommand dispatch it.
	/// </summary>
	public class ShowStorySignal : Signal<string>
	{
	}

	/// <summary>
	/// Carries the story pages and which popup to show: intro, locked, win or loss, as
	/// ShowStoryCommand chooses.
	/// </summary>
	public class ShowStoryPopupSignal : Signal<List<ImageTextPair>, StoryPopupType>
	{
	}

	public class ShowMapInputBlockerPopupSignal : Signal
	{
	}

	public class HideMapInputBlockerPopupSignal : Signal
	{
	}

	public class MapInputBlockerPopupClickedSignal : Signal
	{
	}

	/// <summary>
	/// Carries the area name, the required characters and a flag that AreaMediator sets to true.
	/// </summary>
	public class ShowConfigurationIssuePopupSignal : Signal<string, IActiveCharacterCollection, bool>
	{
	}

	public class LoadActiveGameSignal : Signal
	{
	}

	public class LoadNextEpisodeSignal : Signal
	{
	}

	public class HighlightAreaSignal : Signal<string>
	{
	}

	public class ShowDeckEmptyPopupSignal : Signal
	{
	}
	
	public class SetCharactersOnSpellPopupSignal : Signal
	{
	}
}

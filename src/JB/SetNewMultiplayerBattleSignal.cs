/*
 * Its EpisodeType and bool payload match the injected EpisodeType and IsReal of
 * SetNewMultiplayerBattleCommand.
 */
using strange.extensions.signal.impl;

using WelraVia.JB.Episodes;

namespace WelraVia.JB
{
	public class SetNewMultiplayerBattleSignal : Signal<EpisodeType, bool>
	{
		
	}
}

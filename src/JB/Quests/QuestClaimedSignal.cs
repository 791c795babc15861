/*
 * Signal whose single payload is the QuestType of a claimed quest; ClaimQuestCommand dispatches
 * it.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.Quests
{
	public class QuestClaimedSignal : Signal<QuestType>{}
}

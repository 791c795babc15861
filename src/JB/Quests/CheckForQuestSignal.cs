/*
 * Signal whose single payload is a QuestObjective value.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.Quests
{
	public class CheckForQuestSignal : Signal<QuestObjective>{

	}
}

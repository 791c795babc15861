/*
 * Signal whose single payload is a QuestType value.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.Quests
{
    public class ClaimQuestSignal : Signal<QuestType>
    {

    }
}

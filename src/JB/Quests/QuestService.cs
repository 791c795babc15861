/*
 * Reads four JSON texts by key through JSONUtility.GetJSON and deserializes them into the common,
 * story, multiplayer and active quest objects. It then hands all four at once to BindQuestsSignal
 * listeners. Listeners must subscribe before LoadAllQuests, because the dispatch happens within
 * the same call.
 */
using UnityEngine;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using WelraVia.JB.Arena;

namespace WelraVia.JB.Quests
{
	public class QuestService
	{
		public Signal<ICommonQuests, IStoryQuests, IMultiplayerQuests, IActiveQuests> BindQuestsSignal { get; set; }

		/// <summary>
		/// Scratch holder reused for each text in turn; only the last one read survives the call.
		/// </summary>
		string QuestsJson;

		public QuestService()
		{
			BindQuestsSignal = new Signal<ICommonQuests, IStoryQuests, IMultiplayerQuests, IActiveQuests>();
		}

		public void LoadAllQuests()
		{
            QuestsJson = JSONUtility.GetJSON("Common");
			var commonQuests = JsonConvert.DeserializeObject<CommonQuests>(QuestsJson);
            QuestsJson = JSONUtility.GetJSON("Story");
            var storyQuests = JsonConvert.DeserializeObject<StoryQuests>(QuestsJson);
            QuestsJson = JSONUtility.GetJSON("Multiplayer");
            var multiplayerQuests = JsonConvert.DeserializeObject<MultiplayerQuests>(QuestsJson);
			QuestsJson = JSONUtility.GetJSON("ActiveQuests");
			var activeQuests = JsonConvert.DeserializeObject<ActiveQuests>(QuestsJson);
            BindQuestsSignal.Dispatch(commonQuests, storyQuests, multiplayerQuests, activeQuests);
		}
	}
}

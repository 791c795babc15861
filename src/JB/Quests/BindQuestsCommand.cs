/*
 * Loads all quest data and binds the four results as cross-context singletons. Retain keeps the
 * command alive until BindQuests receives the data, binds the values and calls Release. The
 * listener is added before LoadAllQuests because that call dispatches synchronously, and data sent
 * earlier would be missed.
 */
using strange.extensions.command.impl;


namespace WelraVia.JB.Quests
{
	public class BindQuestsCommand : Command
	{
		[Inject]
		public QuestService QuestService { get; set; }

		public override void Execute()
		{
			Retain();
			QuestService.BindQuestsSignal.AddListener(BindQuests);
			QuestService.LoadAllQuests();
		}

		private void BindQuests(ICommonQuests commonQuests, IStoryQuests storyQuests, IMultiplayerQuests multiplayerQuests, IActiveQuests activeQuests)
		{
			injectionBinder.Bind<ICommonQuests>().ToValue(commonQuests).ToSingleton().CrossContext();
			injectionBinder.Bind<IStoryQuests>().ToValue(storyQuests).ToSingleton().CrossContext();
			injectionBinder.Bind<IMultiplayerQuests>().ToValue(multiplayerQuests).ToSingleton().CrossContext();
			injectionBinder.Bind<IActiveQuests>().ToValue(activeQuests).ToSingleton().CrossContext();
			Release();
		}
	}
}

using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Achievements
{
	/// <summary>
	/// One instance per context, so every injection point shares the same loaded signal.
	/// </summary>
	[Implements(typeof(IAchievementsDataService), InjectionBindingScope.SINGLE_CONTEXT)]
	public class AchievementsDataService : IAchievementsDataService
	{
		public AchievementsDataService()
		{
			// Created in the constructor so listeners can attach before the first load.
			AchievementsDataLoadedSignal = new Signal<IAchievementsData>();
		}

		public Signal<IAchievementsData> AchievementsDataLoadedSignal { get; private set; }

		/// <summary>
		/// Reads the saved list, or the bundled JB/AchievementsList, and dispatches it synchronously.
		/// </summary>
		public void LoadAchievementsData()
		{
			string json = JSONUtility.GetJSON(Const.AchievementsData);
			IAchievementsData achievementsData = JsonConvert.DeserializeObject<AchievementsData>(json);
			AchievementsDataLoadedSignal.Dispatch(achievementsData);
		}
	}
}

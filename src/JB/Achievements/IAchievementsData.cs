using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Achievements
{
	public interface IAchievementsData : IDictionary<string, Achievement>, IPersistable
	{
		Achievement GetAchievement(string achievementName);
	}

	public interface IAchievementsDataService
	{
		/// <summary>
		/// LoadAchievementsData returns nothing, so the loaded data reaches callers only through
		/// this signal.
		/// </summary>
		Signal<IAchievementsData> AchievementsDataLoadedSignal { get; }
		void LoadAchievementsData();
	}
}

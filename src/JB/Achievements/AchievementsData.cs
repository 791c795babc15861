using System.Collections.Generic;

namespace WelraVia.JB.Achievements
{
	/// <summary>
	/// Open achievements keyed by name, deserialized straight from JSON.
	/// </summary>
	public class AchievementsData : Dictionary<string, Achievement>, IAchievementsData
	{
		/// <summary>
		/// Returns null for an unknown name instead of throwing.
		/// </summary>
		public Achievement GetAchievement(string achievementName)
		{
			Achievement achievement = null;
			TryGetValue(achievementName, out achievement);
			return achievement;
		}
	}
}

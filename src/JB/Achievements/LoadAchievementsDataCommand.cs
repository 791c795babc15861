using strange.extensions.command.impl;

namespace WelraVia.JB.Achievements
{
	/// <summary>
	/// Stays retained until the achievements load, then binds them for every context.
	/// </summary>
	public class LoadAchievementsDataCommand : Command
	{
		[Inject]
		public IAchievementsDataService AchievementsDataService { get; set; }

		public override void Execute()
		{
			Retain();
			// Subscribed before loading, because the load dispatches synchronously.
			AchievementsDataService.AchievementsDataLoadedSignal.AddOnce(BindAchievementsData);
			AchievementsDataService.LoadAchievementsData();
		}

		private void BindAchievementsData(IAchievementsData achievementsData)
		{
			injectionBinder.Bind<IAchievementsData>().ToValue(achievementsData).ToSingleton().CrossContext();
			Release();
		}
	}
}

/*
 * Retains the command until the level-up config arrives, binds it as a cross-context singleton
 * ILevelUpConfig, then releases.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB
{
	public class LoadLevelUpConfigCommand : Command
	{
		public LoadLevelUpConfigCommand ()
		{
		}

		[Inject]
		public ILevelUpConfigService LevelUpConfigService { get; set; }

		public override void Execute ()
		{
			Retain ();

			// Subscribing before the load call keeps an immediate dispatch from being lost.
			LevelUpConfigService.LevelUpConfigLoadedSignal.AddOnce(BindLevelUpConfig);
			LevelUpConfigService.LoadLevelUpConfig();
		}

		private void BindLevelUpConfig(ILevelUpConfig levelUpConfig) 
		{
			injectionBinder.Bind<ILevelUpConfig>().ToValue(levelUpConfig).ToSingleton().CrossContext();
			Release ();	
		}
	}
}

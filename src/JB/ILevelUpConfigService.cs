using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	/// <summary>
	/// Attach to LevelUpConfigLoadedSignal before calling LoadLevelUpConfig to receive the config.
	/// </summary>
	public interface ILevelUpConfigService
	{
		Signal<ILevelUpConfig> LevelUpConfigLoadedSignal { get; }
		void LoadLevelUpConfig();
	}
}

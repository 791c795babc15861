using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public interface IConfigurationService
	{
		/// <summary>
		/// LoadConfiguration returns nothing; the configuration arrives through this signal.
		/// </summary>
		Signal<IConfiguration> ConfigurationLoadedSignal { get; }
		void LoadConfiguration();
	}
}

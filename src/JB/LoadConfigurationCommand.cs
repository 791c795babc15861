/*
 * Retains the command while the configuration service loads, then binds the delivered
 * configuration as a cross-context singleton IConfiguration and releases.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB
{
	public class LoadConfigurationCommand : Command
	{
		public LoadConfigurationCommand ()
		{
		}

		[Inject]
		public IConfigurationService ConfigurationService { get; set; }

		public override void Execute ()
		{
			Retain ();

			// The one-shot listener is attached before loading starts, so a dispatch made during
			// LoadConfiguration is not missed.
			ConfigurationService.ConfigurationLoadedSignal.AddOnce (BindConfiguration);
			ConfigurationService.LoadConfiguration ();
		}

		private void BindConfiguration (IConfiguration configuration)
		{
			injectionBinder.Bind<IConfiguration> ().ToValue (configuration).ToSingleton ().CrossContext ();
			Release ();
		}
	}
}

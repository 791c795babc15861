/*
 * Reads the configuration JSON through JSONUtility and hands the result to subscribers of
 * ConfigurationLoadedSignal instead of returning it. If deserializing throws, it rereads the text
 * from the bundled Resources asset named Configuration.
 */
using WelraVia.JB.Common;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB
{
    [Implements(typeof(IConfigurationService), InjectionBindingScope.SINGLE_CONTEXT)]
    public class ConfigurationService : IConfigurationService
    {
        public ConfigurationService()
        {
            ConfigurationLoadedSignal = new Signal<IConfiguration>();
        }

        public Signal<IConfiguration> ConfigurationLoadedSignal { get; private set; }

        public void LoadConfiguration()
        {
			string json = JSONUtility.GetJSON("Configuration");

            IConfiguration configuration;
            try
            {
				configuration = JsonConvert.DeserializeObject<Configuration>(json);
            }
			catch (System.Exception e)
			{
				// Only deserializing is guarded, not GetJSON. If the Resources copy also fails to
				// parse, that exception escapes and nothing is dispatched.
				json = Resources.Load<TextAsset>("Configuration").text;
				configuration = JsonConvert.DeserializeObject<Configuration>(json);
			}
            ConfigurationLoadedSignal.Dispatch(configuration);
        }
    }
}

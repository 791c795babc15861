/*
 * Parses the LevelUpConfig text asset from Resources and publishes it through
 * LevelUpConfigLoadedSignal. Unlike the other loaders, it has no JSONUtility source and no
 * fallback, so a parse error reaches the caller and nothing is dispatched.
 */
using WelraVia.JB.Common;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB
{
    [Implements(typeof(ILevelUpConfigService), InjectionBindingScope.SINGLE_CONTEXT)]
    public class LevelUpConfigService : ILevelUpConfigService
    {
        public LevelUpConfigService()
        {
            LevelUpConfigLoadedSignal = new Signal<ILevelUpConfig>();
        }

        public Signal<ILevelUpConfig> LevelUpConfigLoadedSignal { get; private set; }

        public void LoadLevelUpConfig()
        {
            string json = Resources.Load<TextAsset>("LevelUpConfig").text;
            ILevelUpConfig levelUpConfig = JsonConvert.DeserializeObject<LevelUpConfig>(json);
            LevelUpConfigLoadedSignal.Dispatch(levelUpConfig);
        }
    }
}

/*
 * Holds shared settings: a story flag, a win flag and a per-character skill point map that starts
 * empty rather than null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using strange.extensions.injector.api;

namespace WelraVia.JB
{
    /// <summary>
    /// StrangeIoC's Implements attribute binds this class to ICommonConfig with cross-context
    /// scope.
    /// </summary>
    [Implements(typeof(ICommonConfig), InjectionBindingScope.CROSS_CONTEXT)]
    public class CommonConfig : ICommonConfig
    {
        public CommonConfig()
        {
            SkillPoints = new Dictionary<Character, int>();
        }

        public bool ShouldShowOutroStory
        {get;set;}

        public bool Won
        {get;set;}

        public IDictionary<Character,int> SkillPoints
        {
            get;set;
        }
    }
}

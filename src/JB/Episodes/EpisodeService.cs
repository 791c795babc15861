/*
 * Reads episode definitions stored as JSON text assets in Unity Resources and deserializes them
 * into Episode objects with Json.NET. LoadEpisode hands the result to EpisodeLoadedSignal
 * listeners, while GetEpisode returns it to the caller. The two methods build the resource path
 * differently.
 */
using WelraVia.JB.Episodes;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Episodes
{
    [Implements(typeof(IEpisodeService), InjectionBindingScope.CROSS_CONTEXT)]
    public class EpisodeService : IEpisodeService
    {
        public EpisodeService()
        {
            EpisodeLoadedSignal = new Signal<IEpisode>();
        }

        public Signal<IEpisode> EpisodeLoadedSignal { get; private set; }

        public void LoadEpisode(string episodeName)
        {
            // The name is used as the whole Resources path, with no folder prefix.
            string json = UnityEngine.Resources.Load<UnityEngine.TextAsset>(episodeName).text;
            IEpisode episode = Newtonsoft.Json.JsonConvert.DeserializeObject<Episode>(json);
            EpisodeLoadedSignal.Dispatch(episode);
        }

        public Episode GetEpisode(string episodeName)
		{
			// Prepends the JB/Episodes/ folder, so callers pass just the asset name.
			string json = UnityEngine.Resources.Load<UnityEngine.TextAsset>("JB/Episodes/" + episodeName).text;
			Episode episode = Newtonsoft.Json.JsonConvert.DeserializeObject<Episode>(json);
			
			return episode;
		}
	}

}

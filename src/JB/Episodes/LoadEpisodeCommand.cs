/*
 * Loads a named episode from the episodes folder under the resource root. When the service reports
 * the load, the episode is rebound as a cross-context singleton IEpisode. Retain keeps the command
 * alive until that callback calls Release.
 */
using WelraVia.JB.Persistence;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.Episodes {
  public class LoadEpisodeSignal : Signal<string> {
  }

  public class UpdateEpisodeSignal : Signal<string> {
  }

  public class LoadEpisodeCommand : Command {
    public string Path;

    [Inject]
    public ProjectConfiguration ProjectConfiguration { get; set; }

    [Inject]
    public string EpisodeName { get; set; }

    [Inject]
    public IEpisodeService EpisodeService { get; set; }

    public override void Execute() {
      Retain();
      Path = ProjectConfiguration.ResourceRoot + "/Episodes/";
      // Bind episode in an async callback
      EpisodeService.EpisodeLoadedSignal.AddOnce(BindEpisode);
      // With ResourceRoot "Res" and EpisodeName "Ep1" the path is "Res/Episodes/Ep1"; the callback
      // is added first so a load that finishes at once is not missed.
      EpisodeService.LoadEpisode(Path + EpisodeName);
    }

    private void BindEpisode(IEpisode episode) {
      injectionBinder.Unbind<IEpisode>();
      injectionBinder.Bind<IEpisode>()
        .ToValue(episode)
        .ToSingleton()
        .CrossContext();
      Release();
    }
  }
}

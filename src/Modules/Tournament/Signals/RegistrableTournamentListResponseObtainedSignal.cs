using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// One dispatch hands listeners the full TournamentDetails list in one go.
    /// </summary>
    public class RegistrableTournamentListResponseObtainedSignal : Signal<List<TournamentDetails>> {}
}

using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// Carries the keys OpponentName, matchID, TournamentID and OpponentID.
    /// </summary>
    public class SetBaasIDsSignal : Signal<Dictionary<string, string>> {}
}

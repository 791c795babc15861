using strange.extensions.signal.impl;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// Carries the action and the tournament ID (empty for the list actions).
    /// </summary>
    public class TournamentActionSignal : Signal<TournamentAction, string> {}
}

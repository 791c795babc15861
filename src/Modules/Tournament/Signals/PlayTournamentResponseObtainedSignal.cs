using strange.extensions.signal.impl;
using WelraVia.JB;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// Carries the opponent, whether one was found, and the server's message.
    /// </summary>
    public class PlayTournamentResponseObtainedSignal : Signal<IOpponent, bool, string> {}
}

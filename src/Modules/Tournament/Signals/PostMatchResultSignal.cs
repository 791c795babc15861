using strange.extensions.signal.impl;

namespace Welravia.Modules.Tournament.Signals
{
    /// <summary>
    /// Carries whether the player won the tournament match.
    /// </summary>
    public class PostMatchResultSignal : Signal<bool> {}
}

using strange.extensions.signal.impl;

namespace Welravia.Modules.RT
{
    /// <summary>
    /// Carries whether the dead character was the player's, and its name.
    /// </summary>
    public class DiedCharacterDetailsSignal : Signal<bool, string> {}
}

/*
 * Exposes a single Continue click as ContinueClickSignal, which Initialize creates.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.LevelUp
{
    public class LevelUpView : View
    {
        internal Signal ContinueClickSignal { get; private set; }

        internal void Initialize()
        {
            ContinueClickSignal = new Signal();
        }

        /// <summary>
        /// Calling this before Initialize would dispatch on a null signal.
        /// </summary>
        public void OnContinueClick()
        {
            ContinueClickSignal.Dispatch();
        }
    }
}

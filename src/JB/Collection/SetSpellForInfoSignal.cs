/*
 * Signal carrying a SpellCardView; CollectionContext binds it as one shared instance.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
    public class SetSpellForInfoSignal : Signal<SpellCardView>
    {
    }
}

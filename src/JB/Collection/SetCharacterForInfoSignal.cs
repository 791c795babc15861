/*
 * Signal carrying a CharacterCardView; CollectionContext binds it as one shared instance.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
    public class SetCharacterForInfoSignal : Signal<CharacterCardView>
    {
    }
}

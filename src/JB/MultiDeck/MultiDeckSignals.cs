/*
 * Signal types for the deck store; the byte sent on GetMultiDeckSignal and SaveDeckSignal in the
 * shown dispatches is a deck index taken from IMultiDeck.
 */
using System.Collections.Generic;
using WelraVia.JB.Arena;
using Welravia.Modules.DataSync;
using JalbeTec.Global.Utilities;
using Welravia.Modules.RT;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using UnityEngine.SceneManagement;

namespace WelraVia.JB.MultiDeck
{
	public class GetMultiDeckSignal : Signal<byte>{ }
	public class GetCharDeckSignal : Signal<List<Character>> { }
	public class GetSpellDeckSignal : Signal<List<Spell>> { }
	public class SaveDeckSignal : Signal<byte> { }
	public class InitializeDecksSignal : Signal { }
}

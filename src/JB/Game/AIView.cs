/*
 * Holds the AI's references to the board: entry points and characters for both the player and the
 * AI. Initialize takes the four lists from GameplayView as the same list objects, so it must run
 * before any strategy reads them.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
    public class AIView : View
    {
        internal List<EntryPointView> PlayerEntryPoints;
        internal List<EntryPointView> AIEntryPoints;
        internal List<CharacterView> PlayerCharacters;
        internal List<CharacterView> AICharacters;

        internal void Initialize(GameplayView gameplayView)
        {
            PlayerEntryPoints = gameplayView.PlayerEntryPoints;
            AIEntryPoints = gameplayView.OpponentEntryPoints;
            PlayerCharacters = gameplayView.PlayerCharacters;
            AICharacters = gameplayView.OpponentCharacters;
        }
    }
}

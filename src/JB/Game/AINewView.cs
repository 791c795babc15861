/*
 * Holds the player's and the opponent's entry points and characters, taken from a GameplayView,
 * for the new computer opponent.
 */
using UnityEngine;
using System.Collections.Generic;
using WelraVia.JB.Game;



namespace WelraVia.JB.Game
{
    public class AINewView : strange.extensions.mediation.impl.View
    {
        internal List<EntryPointView> PlayerEntryPoints;
        internal List<EntryPointView> AIEntryPoints;
        internal List<CharacterView> PlayerCharacters;
        internal List<CharacterView> AICharacters;

        /// <summary>
        /// All four lists stay null until this runs; the opponent side is stored under the AI
        /// names.
        /// </summary>
        internal void Initialize(GameplayView gameplayView)
        {
            PlayerEntryPoints = gameplayView.PlayerEntryPoints;
            AIEntryPoints = gameplayView.OpponentEntryPoints;
            PlayerCharacters = gameplayView.PlayerCharacters;
            AICharacters = gameplayView.OpponentCharacters;
        }
    }
}

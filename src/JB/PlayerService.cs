 /*
  * Builds the player and the default opponent from JSON and announces both through
  * PlayerLoadedSignal. Both documents come from JSONUtility, and if either fails to deserialize,
  * both are reread from Resources assets. The stored name lists are then turned into objects:
  * player characters and spells from the active collections, opponent characters from the full
  * CharacterCollection.
  */
 using System.Collections.Generic;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using WelraVia.JB.Collection;
using UnityEngine;

namespace WelraVia.JB
{
    [Implements(typeof(IPlayerService), InjectionBindingScope.SINGLE_CONTEXT)]
    public class PlayerService : IPlayerService
    {
        public PlayerService()
        {
            PlayerLoadedSignal = new Signal<IPlayer, IOpponent>();
        }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public IActiveSpellCollection ActiveSpellCollection { get; set; }

        [Inject]
        public ICharacterCollection CharacterCollection { get; set; }

        public Signal<IPlayer, IOpponent> PlayerLoadedSignal { get; private set; }

        /// <summary>
        /// The path argument is unused. A failed load is logged and rethrown, so it stops the
        /// startup sequence instead of leaving it waiting.
        /// </summary>
        public void LoadPlayer(string path)
        {
            try
            {
                string json = JSONUtility.GetJSON("Player");
				string opponentJson = JSONUtility.GetJSON("Opponent");
                Player player;
                Opponent opponent;

                try
                {
					// One failure replaces both results, so the player and the opponent always
					// come from the same source.
					player = JsonConvert.DeserializeObject<Player>(json);
					opponent = JsonConvert.DeserializeObject<Opponent>(opponentJson);
                }
                catch (System.Exception e)
                {
					json = Resources.Load<TextAsset>("Player").text;
					player = JsonConvert.DeserializeObject<Player>(json);
					opponentJson = Resources.Load<TextAsset>("Opponent").text;
					opponent = JsonConvert.DeserializeObject<Opponent>(opponentJson);
                }

                foreach (string c in player.CharacterNames)
                {
                    // Only names present in the active collection are resolved.
                    if (ActiveCharacterCollection.ContainsKey(c))
                        player.AddCharacter(ActiveCharacterCollection[c], false);
                }

                foreach (string s in player.SpellNames)
                {
                    // Spell names get no ContainsKey check, so each one must be present in
                    // ActiveSpellCollection.
                    player.AddSpell(ActiveSpellCollection[s], false);

                }
                // The opponent resolves against the full CharacterCollection rather than the
                // active one.
                foreach (string c in opponent.CharacterNames)
                    opponent.AddCharacter(CharacterCollection[c], false);

                List<string> heroCards = GetLocalHeroCards(CharacterCollection);

                // Dispatched only after both objects are fully populated.
                PlayerLoadedSignal.Dispatch(player, opponent);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Loading the player failed: " + e);
                throw;
            }
        }
        /// <summary>
        /// Returns the keys, not the Character objects, of entries whose CardType is exactly Hero,
        /// in the collection's enumeration order. The list is empty when none match.
        /// </summary>
        public List<string> GetLocalHeroCards(ICharacterCollection characterCollection)
        {
            List<string> heroCards = new List<string>();
            foreach (var pair in characterCollection)
            {
                Character character = pair.Value;
                if (character.CardType == "Hero")
                {
                    heroCards.Add(pair.Key);
                }
            }
            return heroCards;
        }
    }
}

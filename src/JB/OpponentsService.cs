/*
 * Loads opponent definitions and opponent names from JSON and picks from them at random. Each load
 * reads JSONUtility first and falls back to the Resources asset when deserializing throws.
 * GetOpponent and GetOpponentName reload their data on every call. They then choose by the
 * player's HonorPoint consumable or by a uniform random index.
 */
using Newtonsoft.Json;
using UnityEngine;
using strange.extensions.injector.api;
using WelraVia.JB.Collection;
using WelraVia.JB.Common;
using System;

namespace WelraVia.JB
{
    public class OpponentsService
    {
        public Opponents Opponents;
        public OpponentNames OpponentNames;

        [Inject]
        public ICharacterCollection CharacterCollection { get; set; }

        public void LoadOpponents()
        {

            string json = JSONUtility.GetJSON("Opponents");

            try
            {
                Opponents = JsonConvert.DeserializeObject<Opponents>(json);
            }
            catch(Exception e)
            {
                json = Resources.Load<TextAsset>("Opponents").text;
                Opponents = JsonConvert.DeserializeObject<Opponents>(json);
            }
        }

        /// <summary>
        /// To load names from a JSON file
        /// </summary>
        public void LoadOpponentNames()
        {
            string json = JSONUtility.GetJSON("OpponentNames");

            try
            {
                OpponentNames = JsonConvert.DeserializeObject<OpponentNames>(json);
            }
            catch (Exception e)
            {
                json = Resources.Load<TextAsset>("OpponentNames").text;
                OpponentNames = JsonConvert.DeserializeObject<OpponentNames>(json);
            }
        }

        public Opponent GetOpponent(IPlayer player)
        {
            LoadOpponents();
            // The player's honor value is first shifted to a random step near it. The opponent's
            // characters are then resolved by name from the injected CharacterCollection.
            Opponent opponent = Opponents.GetOpponent(RandomMultipleOfTenInRange(player.Consumables["HonorPoint"]));
            foreach (var character in opponent.CharacterNames)
                opponent.AddCharacter(CharacterCollection[character], false);
            return opponent;
        }

        public string GetOpponentName()
        {
            LoadOpponentNames();
            // Random.Range with ints excludes its maximum, so the index runs from 0 to Count - 1.
            return OpponentNames[UnityEngine.Random.Range(0, OpponentNames.Count)];
        }

        public int RandomMultipleOfTenInRange(int number)
        {
            // Works in whole steps. With a step of 10, 2 steps below and 3 above, 47 gives start 4
            // - 2 = 2 and end 4 + 3 = 7, so the result is 20, 30, 40, 50 or 60. The clamp keeps
            // start at 0 or above, so low scores never pick a negative value.
            int start = (number / GameConstants.HonorPointStep) - GameConstants.HonorStepsBelow;
            if (start < 0)
                start = 0;
            int end = (number / GameConstants.HonorPointStep) + GameConstants.HonorStepsAbove;
            return (UnityEngine.Random.Range(start, end) * GameConstants.HonorPointStep);
        }
    }
}
